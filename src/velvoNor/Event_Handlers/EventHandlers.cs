using System.Drawing;

namespace Velneto.RISr2.velvoNor.Event_Handlers
{
    public static class EventHandlers
    {
        /// <summary>A scanner delivered one page image.</summary>
        public delegate void ImageAquiredEventHandler(object sender, Bitmap image);
    }
}
