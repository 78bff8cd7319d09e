// Replaces the maker's framework: full-version (billing) helper, with no store behind it (stand-in written for this project).
using System;

namespace Assets.FenvilorLib.Unity3D.FullVersionHelper
{
    public class FullVersionHelperBase
    {
        public enum PageForAioPopup
        {
            CurrentPage
        }

        /// <summary>Always false here: no store can make the app paid (only a test subclass may set it).</summary>
        public virtual bool IsFullVersion { get; protected set; }

        public void Buy(bool x, PageForAioPopup page)
        {
            Console.WriteLine("[store] no store here; the app stays unpaid");
        }
    }
}
