/*
 * Drives HP and MP bars by setting fill amounts on mask images, and shows a level text. The max
 * setters reset the current value to full and the fill to 0. The value setters redraw only when
 * the value actually changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class HUD_Character_Blood : MonoBehaviour
    {
        public float MaxHPValue;
        public float MaxMPValue;
        private float CurrBloodValue;
        private float CurrMpValue;
        public Image HpMaskImage;
        private float currentMpFillAmount;
        private float currentHpFillAmount;
        public Image HpBg;
        public Image MpMaskImage;
        public Image MpBg;
        public Text HeroLevelText;

        public void SetHpValue(float value)
        {
            if (value != CurrBloodValue)
            {
                CurrBloodValue = value;
                // The fill is 1 minus the current-to-max ratio: 25 of 100 HP gives 0.75, and full
                // HP gives 0. A MaxHPValue of 0 makes the result infinite or NaN.
                currentHpFillAmount = 1 - (CurrBloodValue / MaxHPValue);
                UpdateSlider();
            }
        }

        public void SetMpValue(float lev)
        {
            if (lev != CurrMpValue)
            {
                CurrMpValue = lev;
                // Uses the same inverse ratio as HP: 30 of 120 MP gives a fill of 0.75.
                currentMpFillAmount = 1 - (CurrMpValue / MaxMPValue);
                UpdateLevelSlider();

            }
        }

        public void SetHeroLevel(int level)
        {
            HeroLevelText.text = level.ToString();
        }

        private void UpdateSlider()
        {
            HpMaskImage.fillAmount = currentHpFillAmount;
        }

        private void UpdateLevelSlider()
        {
            MpMaskImage.fillAmount = currentMpFillAmount;
        }

        public void SetMaxHpValue(float maxValue)
        {
            currentHpFillAmount = 0;
            MaxHPValue = maxValue;
            CurrBloodValue = maxValue;
            UpdateSlider();
        }

        public void SetMaxMpValue(float maxLevel)
        {
            currentMpFillAmount = 0;
            MaxMPValue = maxLevel;
            CurrMpValue = maxLevel;
            UpdateLevelSlider();
        }
    }
}
