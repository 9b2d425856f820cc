/*
 * Declares GlowFX, an empty class with no base type.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ALRIRIO
{
    public class GlowFX 
    {
        
    }
}
