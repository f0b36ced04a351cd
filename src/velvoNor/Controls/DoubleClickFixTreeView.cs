/*
 * A TreeView that swallows the left-button double-click window message; every other message
 * reaches the base control unchanged.
 */
using System;
using System.Windows.Forms;

namespace Velneto.RISr2.velvoNor.Controls
{
    public class DoubleClickFixTreeView : TreeView
    {
        private System.ComponentModel.IContainer components = null;
        public DoubleClickFixTreeView()
        {
            InitializeComponent();
        }

        protected override void WndProc(ref Message m)
        {
            // 0x203 is the Windows WM_LBUTTONDBLCLK message; setting a zero result and skipping
            // base.WndProc keeps the tree's default double-click handling from running.
            if (m.Msg == 0x203)  // 0x203
                m.Result = IntPtr.Zero;
            else
                base.WndProc(ref m);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

    }
}
