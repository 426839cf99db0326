using UnityEngine;

/// <summary>
/// Helper class to mass-swith sprite sets in editor
/// Moment of use is limited, so I haven't sorted out Undo/Redo considerations
/// </summary>
public class TileSwitcher : MonoBehaviour
{
    public SpriteRenderer[] tileSprites;
    public Sprite normalNew;
    public Sprite celShading2New;
    public Sprite celshading3A;
    public Sprite celshading3B;
    public Sprite standard;

    public void SetCel3A()
    {
        SwitchSprites(celshading3A);
    }

    public void SetNormalNew()
    {
        SwitchSprites(normalNew);
    }

    public void SetCel3B()
    {
        SwitchSprites(celshading3B);
    }

    public void SetCel2New()
    {
        SwitchSprites(celShading2New);
    }

    public void SetStandard()
    {
        SwitchSprites(standard);
    }

    /// <summary>
    /// Gives every renderer the same sprite. A null entry in tileSprites throws, and a null sprite
    /// clears all of them.
    /// </summary>
    private void SwitchSprites(Sprite sprite)
    {
        int length = tileSprites.Length;
        for (int i = 0; i < length; i++)
        {
            tileSprites[i].sprite = sprite;
        }
    }
}
