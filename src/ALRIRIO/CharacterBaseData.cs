/*
 * Declares serializable dictionary types and a component that holds a character's fixed
 * definition: id, texts, sprites, base cost, rarity, super power and a float value for each boost.
 */
using System;
using UnityEngine;

namespace ALRIRIO {
	[Serializable]
	public class CharactersDict : Dict<string, Character> { }
	
	public class CharacterBaseData : MonoBehaviour {
		public string id;
		public string title;
		public string description;
        public string shortDescription;
		public Sprite image;
        public Sprite icon;

        public double baseCost = 1000;
		public Rarity rarity;
        public SuperPower superPower;

		[Serializable]
		public class CharacterAbilitiesDict : Dict<CharacterBoost, float> { }
		public CharacterAbilitiesDict abilities;
	}
}
