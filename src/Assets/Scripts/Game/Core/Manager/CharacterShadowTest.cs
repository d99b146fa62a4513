using UnityEngine;

/// <summary>
/// The players' shadow; set on FieldingManager in the scene.
/// </summary>
public class CharacterShadowTest : MonoBehaviour
{
}
