/*
 * Plain data for an XPromo entry: placement, type, creative, url, texts, id and session count.
 */
namespace ALRIRIO
{
    public class XPromo
    {
        public XPromoPlacement placement;
        public XPromoType type;
        public string creative;
        public string url;
        public string text;
        public string buttonText;
        public string id;
        public int sessionCount;
    }
}
