using UnityEngine;

/// <summary>
/// Waits Delay seconds, plays the tree appear animation, then removes this component so the
/// animation plays only once.
/// </summary>
public class IntroTree : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
    public float Delay = 1.0f;
    float m_updateTime;

	// Update is called once per frame
	void Update () {

        m_updateTime += Time.deltaTime;
        if (m_updateTime > Delay)
        {
            gameObject.GetComponent<Animator>().Play("Tree_Appear");
            Destroy(this);
        }
	}
}
