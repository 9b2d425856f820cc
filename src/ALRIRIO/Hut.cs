/*
 * Caches the GameController found by name, plus this object's Levelable and Unit components, when
 * a unit spawns, doing the lookups only while the controller is still unset.
 */
using UnityEngine;
using ALRIRIO;

namespace ALRIRIO
{
	public class Hut : MonoBehaviour {

    	public GameController compGameController;
		Levelable compLevelable;
		Unit compUnit;

		void Initialize()
		{
			if (compGameController == null)
			{
				compGameController = GameObject.Find("GameController").GetComponent<GameController>();
				compLevelable = this.GetComponent<Levelable>();
				compUnit = this.GetComponent<Unit>();
            }
		}

		public void OnUnitUpgradeSuccess()
		{
			
		}
		public void OnUnitSpawned()
		{
			Initialize();
		}
	}
}
