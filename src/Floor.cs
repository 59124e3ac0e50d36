/*
 * Drives one block of the tower. While kMoving, it slides sideways each frame and bounces off the
 * left and right edges of the main camera's view. While kFall, it drifts, sinks faster, tilts and
 * fades out until it destroys itself. Nothing moves while SystemManager reports a pause, and
 * kIdle, kStop and kNeck leave it still. Initialize must run first, because the width getters and
 * the speed formula use the cached SpriteRenderer and starting width. SetFloor and SetWidth each
 * recompute the sideways speed, which rises with the floor number and as the block narrows.
 */
using UnityEngine;

using PelbeLor;
using PelbeLor.Library.Unity;

public class Floor : MonoBehaviour {
    public enum State {
        kInvalid = 0,
        
        kIdle,
        kMoving,
        kStop,
        kFall,
        
        kNeck,
    };

    private const float m_kDefaultSpeed = 0.02f;
    private const float m_kMaxSpeed = 0.110f;
    
    private State m_state;
    
    private SpriteRenderer m_spriteRenderer;
    
    /// <summary>
    /// Sideways step per frame; its sign is the direction of travel.
    /// </summary>
    private float m_speedX = 0.075f;
    private float m_speedY = 0.050f;
    
    private float m_baseWidth;
    
    private int m_fallDirection;
    
    private int m_floor;
    
    private void Update() {
        if (SystemManager.Instance.IsPaused) {
            return;
        }
        
        switch (m_state) {
        case State.kMoving:
            {
                Vector3 pos = transform.position;
                float direction = (0 < m_speedX ? 1 : -1);
                pos.x += m_speedX;
                
                // The wall is the screen edge ahead (the right edge when moving right, the left
                // edge when moving left), turned into a world point. It is then moved inward by
                // half of GetWidth over 100 so the whole block stays inside; for example, an edge
                // at x 3 with width 200 gives a wall at x 2.
                float width = GetWidth() / 100.0f;
                Vector3 screenPos = new Vector3(Screen.width * (1 == direction ? 1 : 0), 0.0f);
                screenPos.z = -Camera.main.transform.position.z;
                Vector3 wall = Camera.main.ScreenToWorldPoint(screenPos);
                wall.x += (width / 2) * -direction;
                
                // On passing the wall, the block is clamped to it and the speed sign flips, so the
                // next frame heads back.
                if ((1 == direction && wall.x < pos.x) || (-1 == direction && wall.x > pos.x)) {
                    pos.x = wall.x;
                    m_speedX = -m_speedX;
                }
                
                transform.position = pos;
            }
            break;
            
        case State.kFall:
            {
                Vector3 pos = transform.position;
                // m_fallDirection sets both the sideways drift and the tilt direction.
                pos.x += (0.0075f * m_fallDirection);
                pos.y -= m_speedY;
                transform.position = pos;
                
                // Falling speeds up by 0.005 every frame.
                m_speedY += 0.005f;
                
                Quaternion rot = transform.rotation;
                rot.z -= (0.005f * m_fallDirection);
                transform.rotation = rot;
                
                Color color = m_spriteRenderer.color;
                color.a -= 0.05f;
                m_spriteRenderer.color = color;
                
                // Alpha drops 0.05 per frame, so a fully opaque block is destroyed after 20
                // falling frames.
                if (0 >= color.a) {
                    Destroy(gameObject);
                }
            }
            break;
        }
    }
    
    public void Initialize() {
        m_state = State.kIdle;
        m_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        // Width at the starting scale; UpdateSpeed compares later widths with it.
        m_baseWidth = GetWidth();
    }

    public void SetPosition(Vector3 pos) {
        transform.position = pos;
    }
    
	/// <summary>
	/// Snaps the block to the left or right wall, picked at random, and gives the speed that side's
	/// sign.
	/// </summary>
	public void BoundPosition(){
        Vector3 pos = transform.position;
		float direction = Random.Range(0,2) > 0 ? 1 : -1;
        pos.x += m_speedX;

        float width = GetWidth() / 100.0f;
        Vector3 screenPos = new Vector3(Screen.width * (1 == direction ? 1 : 0), 0.0f);
        screenPos.z = -Camera.main.transform.position.z;
        Vector3 wall = Camera.main.ScreenToWorldPoint(screenPos);
        wall.x += (width / 2) * -direction;

        pos = transform.position;
        pos.x = wall.x;
        SetPosition(pos);
		m_speedX = m_speedX * direction;
	}
	
	public void RandSpeed() {
		m_speedX = m_speedX * (Random.Range (0,2) > 0 ? 1 : -1);
	}
    
    /// <summary>
    /// Rebuilds the speed from floor and width without keeping the old sign. Below floor 200, it
    /// blends narrowing (1 - width/base) with height progress ((floor - 10)/200), weighting width
    /// more below floor 100, and caps the result at m_kMaxSpeed; floor 60 at half width gives 0.02
    /// + 0.09 * (0.3 + 0.1) = 0.056. From floor 200 up, the span grows with the floor and there is
    /// no cap: floor 250 at full width gives 0.02 + 0.2 * 1.08 = 0.236.
    /// </summary>
    public void UpdateSpeed() {
        if (m_floor < 100) {
            m_speedX = m_kDefaultSpeed + (0.09f) * ((1.0f - GetWidth() / m_baseWidth) * 0.6f + (m_floor - 10) / 200.0f * 0.4f);
            if (m_kMaxSpeed < m_speedX) {
               m_speedX = m_kMaxSpeed; 
            }
        } else if (m_floor < 200) {
            m_speedX = m_kDefaultSpeed + (0.09f) * ((1.0f - GetWidth() / m_baseWidth) * 0.2f + (m_floor - 10) / 200.0f * 0.8f);
            if (m_kMaxSpeed < m_speedX) {
                m_speedX = m_kMaxSpeed;
            }
        } else {
            m_speedX = m_kDefaultSpeed + (m_kMaxSpeed + m_kMaxSpeed * (m_floor - 200) / 50.0f - m_kDefaultSpeed) * ((1.0f - GetWidth() / m_baseWidth) * 0.1f + (m_floor - 10) / 200.0f * 0.9f);
        }
    }
    
    public void SetFloor(int floor) {
        m_floor = floor;
        
        UpdateSpeed();
    }
    
    public void SetWidth(float width) {
        Vector3 scale = transform.localScale;
        // Turns a pixel width into an x scale over the texture width; GetWidth reverses this.
        scale.x = width / m_spriteRenderer.sprite.texture.width;
        transform.localScale = scale;
        
        UpdateSpeed();
    }
    
    public float GetHeight() {
		Vector3 scale = transform.localScale;
		return scale.y * m_spriteRenderer.sprite.texture.height;
    }
    
    public float GetWidth(){
		Vector3 scale = transform.localScale;
		return scale.x * m_spriteRenderer.sprite.texture.width;
    }
    
    public void SetFallDirection(int direction) {
        m_fallDirection = direction;
    }
    
    public void ChangeState(State state) {
        m_state = state;
        
        switch (m_state) {
        case State.kMoving:
            break;
            
        case State.kStop:
            // Only kStop does anything here: it plays the AudioSource on this object.
            GetComponent<AudioSource>().Play();
            break;
            
        case State.kFall:
            break;
        }
    }
}
