using System;
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// The survivors of the game, by id.
    /// </summary>
    public class CharacterController : MonoBehaviour
    {
        public static CharacterController instance;

        public CharactersDict GetCharacters() { throw new NotImplementedException(); }
        public Character GetCharacter(string id) { throw new NotImplementedException(); }
    }
}
