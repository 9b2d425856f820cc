/*
 * Holds one requirement as a public string key and value.
 */
using UnityEngine;

namespace ALRIRIO
{
    public class Requirement
    {
        public string key;
        public string value;
    }
}
