
/*
 * Holds only a single private string field named key.
 */
namespace ALRIRIO
{
    public class Setting
    {
        string key;
    } 
}
