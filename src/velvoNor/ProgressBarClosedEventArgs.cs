/*
 * Event data that carries one caller-supplied object to ProgressBarClosed listeners.
 */
using System;

namespace Velneto.RISr2.velvoNor
{
    public class ProgressBarClosedEventArgs : EventArgs
    {
        public ProgressBarClosedEventArgs(object args)
        {
            Argument = args;
        }
        public object Argument;
    }
}
