/*
 * Holds the view and integer from one view-update callback as read-only event data.
 */
using System;

namespace Com.Devexpress.Dxlistview.Core {
    public class ItemsViewAdapterEventArgs : EventArgs {
        private Android.Views.View p0;
        private int p1;
        /// <summary>
        /// Values are stored as given, with no null or range check.
        /// </summary>
        public ItemsViewAdapterEventArgs(Android.Views.View p0, int p1) {
            this.p0 = p0;
            this.p1 = p1;
        }
        public Android.Views.View P0 {
            get {
                return p0;
            }
        }
        public int P1 {
            get {
                return p1;
            }
        }
    }
}
