/*
 * Helpers for tearing down and copying state between objects, mostly Windows Forms controls, all
 * done through interfaces or reflection. ClearControlsWithDispose empties a list and disposes what
 * it held. CopyProperties copies named properties between two objects. CopyExProp copies values
 * that a third object exposes through paired Get and Set methods. The three methods share no
 * state.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Utils
{
    public class ReflectionHelper
    {
        /// <summary>
        /// Every item must implement IDisposable, or the cast in the first loop throws. The items
        /// are copied aside and the list is cleared before any disposal, so the disposing loop
        /// never enumerates the list being changed. They are disposed last item first.
        /// </summary>
        public static void ClearControlsWithDispose(IList lstControls)
        {
            if (lstControls.Count == 0)
                return;
            ArrayList l = new ArrayList();
            foreach (IDisposable ctrl in lstControls)
            {
                l.Add(ctrl);
            }
            l.Reverse();
            lstControls.Clear();
            foreach (IDisposable ctrl in l)
            {
                ctrl.Dispose();
            }
        }
        /// <summary>
        /// A name missing on either object is skipped without error. A Size is rebuilt from its
        /// width and height; any other value, null included, is assigned as read.
        /// </summary>
        public static void CopyProperties(object src, object dst, string[] props)
        {
            foreach (string pName in props)
            {
                PropertyInfo piSrc = src.GetType().GetProperty(pName);
                PropertyInfo piDst = dst.GetType().GetProperty(pName);
                if (piSrc != null && piDst != null)
                {
                    object val = piSrc.GetValue(src, null);
                    if (val is Size)
                    {
                        Size size = (Size)val;
                        piDst.SetValue(dst, new Size(size.Width, size.Height), null);
                    }
                    else
                    {
                        piDst.SetValue(dst, val, null);
                    }
                }
            }
        }
        /// <summary>
        /// For a name such as Foo, this calls provider.GetFoo(src) and passes the result to
        /// provider.SetFoo(dst, value). A name without both methods is skipped, and a failing
        /// invoke is only written to debug output.
        /// </summary>
        public static void CopyExProp(object provider, string[] props, Control src, Control dst)
        {
            foreach (string pName in props)
            {
                MethodInfo miGet = provider.GetType().GetMethod("Get" + pName);
                MethodInfo miSet = provider.GetType().GetMethod("Set" + pName);
                if (miGet != null && miSet != null)
                {
                    try
                    {
                        object val = miGet.Invoke(provider, new object[] { src });
                        miSet.Invoke(provider, new object[] { dst, val });
                    }
                    catch (Exception ex)
                    {
                        //in case property is not accessible
                        Debug.WriteLine(ex.Message);
                    }
                }
            }
        }
    }
}
