
/*
 * Holds three private strings: a segment id, key and value.
 */
namespace ALRIRIO
{
    public class SegmentVariable
    {
        private string segmentId;
        private string key;
        private string value;
    }
}
