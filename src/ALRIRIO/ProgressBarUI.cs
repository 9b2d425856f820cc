/*
 * Places a bar transform to show where currentValue falls between minValue and maxValue. SetValue
 * stores a new value and redraws, while Initialize resets the bar's position vector to (-1, 0, 0)
 * and draws once. The computed fraction is written directly as the bar's local x position, and
 * previousProgress keeps the fraction from the draw before.
 */
using UnityEngine;

namespace ALRIRIO
{
    public class ProgressBarUI : MonoBehaviour
    {
        public Transform container;
        public Transform progressBar;
        public Vector3 progressBarValue;
        public double minValue;
        public double maxValue = 100;
        public double currentValue = 50;
        public float currentProgress;
        public float previousProgress;

        public Animator animator;

        public void SetValue(double amount)
        {
            currentValue = amount;
            UpdateUI();
        }

        public void Initialize()
        {
            progressBarValue = new Vector3(-1f,0f,0f);
            UpdateUI();
        }

        public void UpdateUI()
        {
            previousProgress = currentProgress;
            // The value's place between minValue and maxValue. With min 10, max 20 and value 15
            // this gives 0.5.
            currentProgress = (float)((currentValue - minValue) / (maxValue - minValue));
            
            AnimateFill();
        }

        void AnimateFill()
        {
            // Only x changes; y and z keep whatever progressBarValue already holds, which
            // Initialize sets to zero.
            progressBarValue.x = currentProgress;
            progressBar.localPosition = progressBarValue;
        }
    }
}
