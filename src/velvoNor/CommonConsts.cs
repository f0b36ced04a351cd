namespace Velneto.RISr2.velvoNor
{
    public class CommonConsts
    {
        /// <summary>
        /// Const values are compiled into callers, so changing one means rebuilding them.
        /// </summary>
        public const string PHInfoProtocolRemovedStudy = "PROTOCOL_REMOVED_STUDY"; //used to determine if deidentified study was deleted in PHI
    }
}
