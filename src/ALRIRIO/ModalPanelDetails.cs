/*
 * Plain holders describing a modal panel: a question, up to four buttons, and slider details that
 * have no fields. Each button has a title, background sprite and UnityAction callback.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ALRIRIO
{
    public class ModalPanelDetails
    {
        public EventButtonDetails button1Details;
        public EventButtonDetails button2Details;
        public EventButtonDetails button3Details;
        public EventButtonDetails button4Details;
        public EventSliderDetails sliderDetails;
        public string question;
    }
    
    public class EventButtonDetails
    {
        public string buttonTitle;
        public Sprite buttonBackground;
        public UnityAction action;
    }

    public class EventSliderDetails
    {
    }
}
