using UnityEngine;

/// <summary>
/// The dinosaur's head in the dinosaur popup.
/// </summary>
public class DinoPortrait : MonoBehaviour {
    /// <summary>
    /// Same sprite sets as Tower.SetDino: the id minus 2, with dinosaur 1 in set 7.
    /// </summary>
    public void SetDino(int id) {
        string add = (1 == id) ? "7" : (id - 2).ToString();
        GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("Sprites/dino0" + add + "_01");
    }
}
