/*
 * Shows matching progress. On enable it resets the slider, picks a random tip and picks a random
 * stop point between 0.5 and 0.75. Update then advances the slider until it reaches that point,
 * and then calls tryPlayWithSelf once.
 */
using GameClient;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class MatchDialog : MonoBehaviour
    {
        public Slider slider;
        public Text tip;
        private bool timeOut = false;
        public float speed = 0.07f;
        private float startPoint = 0.8f;
        void OnEnable()
        {
            slider.value = 0;
            timeOut = false;
            tip.text = DataDef.tipInfo[Random.Range(0, DataDef.tipInfo.Count)];
            startPoint = Random.Range(0.5f, 0.75f);
        }
        void Start()
        {
        }
        void Update()
        {
            if (timeOut)
                return;
            // At the default speed of 0.07 per second, reaching 0.5 takes about 7.1 seconds and
            // reaching 0.75 about 10.7 seconds.
            if (slider.value < startPoint)
                slider.value += speed * Time.deltaTime;
            else
            {
                timeOut = true;
                slider.value = startPoint;
                SetPlayWithSelf();
            }
        }
        private void SetPlayWithSelf()
        {
            OnlineGame.instance.tryPlayWithSelf();
        }
    }
}
