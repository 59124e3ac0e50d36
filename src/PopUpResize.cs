/*
 * Scales the popup once, on the first frame that has a UI camera, so its Bg widget spans a width
 * derived from screen DPI.
 */
using UnityEngine;

public class PopUpResize : MonoBehaviour {
    private bool m_isResize;
    
    private void Update() {
        if (m_isResize) {
            return;
        }
        
        if (null == UICamera.currentCamera) {
            return;
        }
        
        GameObject bgObject = transform.FindChild("Bg").gameObject;
        UI2DSprite bg = bgObject.GetComponent<UI2DSprite>();
        
        Bounds texRect = NGUIMath.CalculateRelativeWidgetBounds(UICamera.currentCamera.transform, bg.transform);
        float widgetWidth = texRect.size.x;
        UIPanel panel = GameObject.Find("UI Root").GetComponent<UIPanel>();
        
        float standScreenSize = 300f * (Screen.dpi / 160f);
        float standWidth = 150f;
        // Rounds the DPI-based size up to a multiple of 150, never below 150. At dpi 320, the
        // target of 600 stays 600, then becomes 630 after the 5% margin; a dpi of 0 leaves 150.
        for (; standWidth < standScreenSize; standWidth += 150f) {
        }
        
        standWidth *= 1.05f;
        
        float resize = standWidth / Screen.width / (widgetWidth / panel.width);
        transform.localScale = new Vector3(resize, resize);
        m_isResize = true;
    }
}
