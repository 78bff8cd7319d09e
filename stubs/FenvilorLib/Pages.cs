// Replaces the maker's framework: pages, navigation and buttons (stand-in written for this project).
using System;
using System.Collections.Generic;
using Assets.FenvilorLib.Unity3D.Application;
using Assets.FenvilorLib.Unity3D.Popup;
using UnityEngine;

namespace Assets.FenvilorLib.Unity3D.Pages
{
    public class PageBase : MonoBehaviour
    {
        /// <summary>The page's open popups; GoBack closes the last one first.</summary>
        public readonly List<PopUpBase> PopUps = new List<PopUpBase>();

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        public virtual void OnNavigatedTo(object arg)
        {
        }

        public virtual void OnNavigatedToCompleted()
        {
        }

        public virtual void OnNavigatedFromCompleted()
        {
        }
    }

    public class NavigationController
    {
        private readonly Stack<PageBase> _backStack = new Stack<PageBase>();

        public PageBase CurrentPage { get; private set; }

        public void Navigate(PageBase page, object argument = null)
        {
            if (CurrentPage != null)
                _backStack.Push(CurrentPage);
            Show(page, argument);
        }

        public void GoBack()
        {
            var popUps = CurrentPage.PopUps;
            if (popUps.Count > 0)
            {
                var popUp = popUps[popUps.Count - 1];
                popUps.RemoveAt(popUps.Count - 1);
                popUp.Close();
            }
            else if (_backStack.Count > 0)
            {
                Show(_backStack.Pop(), null);
            }
        }

        private void Show(PageBase page, object argument)
        {
            var previous = CurrentPage;
            if (previous != null)
            {
                previous.gameObject.SetActive(false);
                previous.OnNavigatedFromCompleted();
            }
            CurrentPage = page;
            page.gameObject.SetActive(true);
            page.OnNavigatedTo(argument);
            page.OnNavigatedToCompleted();
        }
    }

    public class UIButtonSimple : MonoBehaviour
    {
        public event EventHandler Click;

        protected virtual void OnClick()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }
    }

    /// <summary>A button that does nothing while the current page has an open popup.</summary>
    public class UIButtonLockable : UIButtonSimple
    {
        protected override void OnClick()
        {
            if (ApplicationBase.NavigationController.CurrentPage.PopUps.Count > 0)
                return;
            base.OnClick();
        }
    }
}
