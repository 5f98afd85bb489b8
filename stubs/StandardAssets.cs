// Stand-in for Unity's Standard Assets third-person AI character: the enemies carry these, and the
// game only removes them when an enemy is knocked out.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AICharacterControl : MonoBehaviour
    {
    }

    public class ThirdPersonCharacter : MonoBehaviour
    {
    }
}
