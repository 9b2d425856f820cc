using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// A unit that stays hidden until a mission unlocks it; once unlocked it stands in the game state.
    /// </summary>
    [RequireComponent(typeof(Unit))]
    public class UnlockableUnit : MonoBehaviour
    {
        public void Initialize()
        {
            GameController.instance.gameState.units.Add(GetComponent<Unit>());
        }
    }
}
