/*
 * Message keys with explicit numbers: file keys at 1000–1001, mps_selected at 1100.
 */
namespace evnerel
{
    public enum msgkey
    {
        /// <summary>
        /// Explicit values keep each key's number fixed if members are reordered or added.
        /// </summary>
        reading_file = 1000,
        writing_file = 1001,
        mps_selected = 1100
    }
}
