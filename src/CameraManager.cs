/*
 * Starts in the intro state and moves the main camera in a straight line over a set time, stepped
 * each frame by Update while in the move state. OnIntroFinish notifies GameManager, disables the
 * camera's Animator and goes idle.
 */
using UnityEngine;
using PelbeLor.Library.Unity;

public class CameraManager : TMonoSingleton<CameraManager> {

	public enum State{
		kInvalid,
		kIntro,
		kIdle,
		kMove
	}
	State m_state;

	Vector3 m_startPosition;
	Vector3 m_destination;
	float	m_moveTime;
	float	m_updateTime;

	public State CurrentState{
		get{ return m_state;}
	}

	public override void Initialize(){
		m_state = State.kIntro;


	}

	void Update(){
		switch (m_state) {
		case State.kMove:
			m_updateTime+=Time.deltaTime;
			// Clamped to 1 so the camera stops on the destination; 0.5s into a 2s move places it a
			// quarter of the way.
			float ratio = m_updateTime / m_moveTime;
			if(ratio >= 1.0f){
				ratio = 1.0f;
			}
			Vector3 pos = m_startPosition;
			pos.x += (m_destination.x - m_startPosition.x) * ratio;
			pos.y += (m_destination.y - m_startPosition.y) * ratio;
			pos.z += (m_destination.z - m_startPosition.z) * ratio;
			
			
			Camera.main.transform.position = pos;
			
			if(m_updateTime >m_moveTime){
				ChangeState(State.kIdle);
			}
			break;
		}
	}

	public void Move(Vector3 pos , float time){
		m_updateTime =0.0f;
		// Captured now, so a new Move mid-move restarts from where the camera is.
		m_startPosition = Camera.main.transform.position;
		m_destination = pos;
		m_moveTime = time;
		ChangeState (State.kMove);
	}

	public void MoveForce(Vector3 force , float time){
		// The offset is added to the current camera position.
		Vector3 movePos = Camera.main.transform.position + force;
		Move (movePos, time);
	}

	public void ChangeState(State state){
		m_state = state;

		switch (m_state) {
		case State.kMove:
			break;
		}
	}

	public void OnIntroFinish(){
		GameManager.Instance.OnReadyStart ();
		Camera.main.gameObject.GetComponent<Animator>().enabled = false;
		ChangeState (State.kIdle);
	}
}
