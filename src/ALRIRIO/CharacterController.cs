/*
 * Keeps the last-awoken instance as a static reference and looks survivors up among its children,
 * active or not, by building a fresh id map on each call.
 */
using UnityEngine;

namespace ALRIRIO
{
    /// <summary>
    /// The survivors of the game (the Character components below it), by id.
    /// </summary>
    public class CharacterController : MonoBehaviour
    {
        public static CharacterController instance;

        void Awake()
        {
            instance = this;
        }

        public CharactersDict GetCharacters()
        {
            CharactersDict characters = new CharactersDict();
            foreach (Character character in GetComponentsInChildren<Character>(true))
            {
                // With duplicate ids, the child found later replaces the earlier one.
                characters[character.id] = character;
            }
            return characters;
        }

        public Character GetCharacter(string id)
        {
            return GetCharacters().TryGetValue(id, out Character character) ? character : null;
        }
    }
}
