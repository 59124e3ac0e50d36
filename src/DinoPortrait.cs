using UnityEngine;

/// <summary>
/// The dinosaur's head in the dinosaur popup.
/// </summary>
public class DinoPortrait : MonoBehaviour {
    /// <summary>
    /// The head of the dinosaur's sprite set, the one the tower uses.
    /// </summary>
    public void SetDino(int id) {
        GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>(Tower.GetDinoSpritePath(id) + "01");
    }
}
