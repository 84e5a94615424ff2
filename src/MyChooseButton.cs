/*
 * Keeps a bindable true/false choose state on a button and mirrors it onto two child objects,
 * showing OnChoose when the value is true and NotChoose when it is false. It then passes the new
 * value to at most one registered callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

    public class MyChooseButton : MyButton
    {
        public bool IsOnChoose
        {
            get { return isOnChoose.Value; }
            set { isOnChoose.Value = value; }
        } 

        [SerializeField]
        private GameObject OnChoose;
        [SerializeField]
        private GameObject NotChoose;
        private Action<bool> onChooseCallBack;

        private BindableProperty<bool> isOnChoose = new BindableProperty<bool>(true,false);

        protected override void Awake()
        {
            base.Awake();
            // The change handler is attached only after base.Awake has run.
            isOnChoose.AddEvent(OnChangeChoose, -1, true);
        }

        public void SetOnChooseCallBack(Action<bool> callBack,bool invokeOnAdd = false)
        {
            // Only one callback is held, so each call replaces the previous one, and passing null
            // removes it.
            onChooseCallBack = callBack;
            if (invokeOnAdd)
            {
                callBack?.Invoke(isOnChoose.Value);
            }
        }
        private void OnChangeChoose(bool choose)
        {
            OnChoose.SetActive(choose);
            NotChoose.SetActive(!choose);
            onChooseCallBack?.Invoke(choose);
        }
    }
