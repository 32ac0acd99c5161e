// Stand-in for DOTween (DG.Tweening): nothing is drawn, the animation only keeps whether it plays.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool isPlaying { get; private set; }

        public void DORestart()
        {
            isPlaying = true;
        }

        public void DOPlay()
        {
            isPlaying = true;
        }
    }
}
