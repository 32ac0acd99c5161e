public enum OrbType
{
    Blue,
    Purple,
    Yellow
}
