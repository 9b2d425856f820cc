/*
 * Serializable record tying a world id to a slot number and a layout.
 */
using System;

namespace ALRIRIO
{
    [Serializable]
    public class World
    {
        public string id;
        public int worldSlot;
        public WorldLayout layout;
    }
}
