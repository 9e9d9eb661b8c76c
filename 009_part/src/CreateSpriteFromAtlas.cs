/*
 * Unity component holding a UIAtlas reference alongside a CreateSprite method.
 */
using UnityEngine;

public class CreateSpriteFromAtlas : MonoBehaviour
{
    public UIAtlas atlas;
    public void CreateSprite()
    {
    }
}
