/*
 * A reusable star particle: Drop reactivates it at a point with a random upward kick, and Update
 * hides it again after three seconds. Colours come from a static list shared by all stars and
 * built by the first Awake. A static index hands each new star the next of the seven colours.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleStar : MonoBehaviour {
    private const float m_kLiveTime = 3.0f;

    private static List<Color> m_colorList = null;

    private float m_updateTime;
    
    private static int m_colorIndex;
    
    private void Awake() {
        if (null == m_colorList) {
            m_colorList = new List<Color>();
            m_colorList.Add(new Color(255 / 255.0f, 180 / 255.0f, 67 / 255.0f));
            m_colorList.Add(new Color(255 / 255.0f, 232 / 255.0f, 61 / 255.0f));
            m_colorList.Add(new Color(255 / 255.0f, 103 / 255.0f, 72 / 255.0f));
            m_colorList.Add(new Color(152 / 255.0f, 232 / 255.0f, 66 / 255.0f));
            m_colorList.Add(new Color(97 / 255.0f, 232 / 255.0f, 255 / 255.0f));
            m_colorList.Add(new Color(75 / 255.0f, 151 / 255.0f, 255 / 255.0f));
            m_colorList.Add(new Color(225 / 255.0f, 146 / 255.0f, 255 / 255.0f));
        }
        
        // The colour is set only in Awake, so a star keeps it across every Drop; the eighth star
        // created gets the first colour again.
        GetComponent<SpriteRenderer>().color = m_colorList[m_colorIndex];
        m_colorIndex++;
        
        if (m_colorList.Count <= m_colorIndex) {
            m_colorIndex = 0;
        }
    }
    
    private void Update() {
        m_updateTime += Time.deltaTime;
        if (m_kLiveTime < m_updateTime) {
            gameObject.SetActive(false);
        }
    }
    
    public void Drop(Vector3 pos) {
        gameObject.SetActive(true);
        gameObject.transform.position = pos;
        m_updateTime = 0;
        // x velocity falls in -5..5 and y in 5..8, so every star starts moving upward.
        rigidbody2D.velocity = new Vector3(Random.Range(-5.0f, 5.0f), Random.Range(5.0f, 8.0f));
    }
}
