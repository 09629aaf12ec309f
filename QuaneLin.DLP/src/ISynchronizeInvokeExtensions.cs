/*
 * Runs an action against a control on its owning thread: synchronously through Invoke when called
 * from another thread, and directly otherwise.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuaneLin.DLP {
    public static class ISynchronizeInvokeExtensions {
        public static void InvokeEx<T>(this T @this, Action<T> action) 
                where T : ISynchronizeInvoke {
            if(@this.InvokeRequired) {
                @this.Invoke(action, new object[] { @this });
            } else {
                action(@this);
            }
        }
    }
}
