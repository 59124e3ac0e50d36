/*
 * Runs a tower-stacking game and shows the result as a dinosaur whose neck is the stacked floors.
 * Each tap stops the moving floor and trims whatever overhangs the floor below. The trimmed part
 * falls away, choco is paid out and the next moving floor is spawned. Bonus floors queued by
 * boosters or by fever are dropped one per Update while the camera is not in its move state. A
 * failed placement calls stop(), whose splash callbacks replace the stack with the dinosaur; the
 * next tap restarts through ResetTower and StartBuild. The shared state is m_currentFloor,
 * m_beforeFloor, m_neckList and the m_floor score, and StartBuild relies on ResetTower having set
 * m_currentFloor.
 */
using UnityEngine;
using System.Collections.Generic;
using PelbeLor.Library.Unity;
using PelbeLor;

public class Tower : MonoBehaviour {
    /// <summary>
    /// Size of the star pool built in Start; dropBonusFloor takes stars from it in turn and wraps
    /// back to index 0.
    /// </summary>
    private const int m_kParticleCount = 30;
    public GameObject FeverParticle = null;
    public GameObject FloorObject = null;
    public GameObject FloorEffect = null;
    /// <summary>
    /// Score and floor count. It starts at 10 in StartBuild, so 10 means nothing has been placed
    /// yet.
    /// </summary>
    private int m_floor = 0;
    private Floor m_beforeFloor = null;
    private Floor m_currentFloor = null;
    private Floor m_firstFloor = null;
    /// <summary>
    /// Floors of the current stack in order, including the first floor and the floor now moving;
    /// buildDinosaur sizes the neck from its count.
    /// </summary>
    private List<Floor> m_neckList = null;
    /// <summary>
    /// Bonus floors still waiting to drop; taps are ignored while it is above zero.
    /// </summary>
    private int m_bonusFloorCount = 0;
    private GameObject m_neckLink = null;
    private GameObject m_head = null;
    private GameObject m_body = null;
    private List<ParticleStar> m_particleList = null;

    private int m_particleIndex = 0;
    /// <summary>
    /// Count of consecutive SUPER placements, reset by any plain placement or by stop(); m_maxSuper
    /// keeps the best run for the score.
    /// </summary>
    private int m_super = 0;
    private int m_maxSuper = 0;
    private bool m_isFever = false;
    /// <summary>
    /// Set by the fever-start booster so that each bonus drop counts as a SUPER until fever begins.
    /// </summary>
    private bool m_isFeverStart = false;

    private AudioSource m_finishSound = null;
    private AudioSource m_startSound = null;
    private AudioSource m_coinSound = null;
    private SuperSound m_superSound = null;

    private void Start() {
        m_neckList = new List<Floor>();

        // The head, neck, body and first floor are looked up before SetDino, which sets sprites on
        // all four.
        m_firstFloor = this.transform.FindChild("FirstFloor").gameObject.GetComponent<Floor>();

        m_neckLink = this.transform.FindChild("Neck").gameObject;
        m_neckLink.SetActive(false);

        m_head = this.transform.FindChild("Head").gameObject;
        m_head.SetActive(false);

        m_body = this.transform.FindChild("Body").gameObject;

        SetDino(UserManager.Instance.CurrentDino);

        m_firstFloor.Initialize();

        TouchUtility.SetCallback("BtTower", OnTouchScreen, 0);

        m_particleList = new List<ParticleStar>();
        m_particleIndex = 0;

        // Pooled stars start inactive and are reused rather than created for each fever drop.
        for (int i = 0; i < m_kParticleCount; i++) {
            ParticleStar star = ((GameObject)Instantiate(FeverParticle)).GetComponent<ParticleStar>();
            star.gameObject.SetActive(false);
            m_particleList.Add(star);
        }

        m_finishSound = this.transform.FindChild("FinishSound").GetComponent<AudioSource>();
        m_startSound = this.transform.FindChild("StartSound").GetComponent<AudioSource>();
        m_coinSound = this.transform.FindChild("CoinSound").GetComponent<AudioSource>();
        m_superSound = this.transform.FindChild("SuperSound").GetComponent<SuperSound>();
    }

    private void Update() {
        // Drops at most one bonus floor per frame, and only while the camera is not in kMove.
        if (0 < m_bonusFloorCount && CameraManager.Instance.CurrentState != CameraManager.State.kMove) {
            dropBonusFloor();
        }
    }

    public void StartBuild() {
        m_isFeverStart = false;
        m_isFever = false;
        m_floor = 10;
        m_super = 0;
        m_maxSuper = 0;
        m_bonusFloorCount = 0;

        // m_currentFloor must already be the first floor (set by ResetTower) so the new moving
        // floor gets its width.
        buildTower(m_currentFloor.GetWidth());

        UIManager.Instance.SetScore(m_floor);
        UIManager.Instance.SetSuperProgress(0);
        UIManager.Instance.ToggleReadyBoosterUI();

        UserManager.Instance.IncreaseGamePlayed();

        m_startSound.Play();
    }

    /// <summary>
    /// The floor is placed straight onto the one below at the same width, with no trimming. It
    /// stays stopped and does not move.
    /// </summary>
    private void dropBonusFloor() {
        m_bonusFloorCount--;
        m_floor++;

        UIManager.Instance.SetScore(m_floor);
        UIManager.Instance.SetTutorialProgress(m_floor);

        m_beforeFloor = m_currentFloor;
        m_currentFloor = makeFloor(m_beforeFloor.GetWidth());
        attachTower(m_beforeFloor, m_currentFloor);
        m_currentFloor.ChangeState(Floor.State.kStop);
        m_neckList.Add(m_currentFloor);

        makeFloorEffect(m_currentFloor);

        // Fever-start booster path, traced: the booster sets the count to 5 and drops the first
        // floor at once (count 4, super 1). Later frames give 3/2, 2/3, 1/4 and 0/5. At super 5
        // the fever check sets the count to 1, so one more floor drops before buildTower resumes
        // normal play.
        if (m_isFeverStart) {
            increaseSuper();

            if (checkFeverAndStart()) {
                m_isFeverStart = false;
            }
        }

        if (m_isFever) {
            m_coinSound.Play();
            // While in fever, each bonus floor drops five pooled stars at its position and pays 10
            // choco.
            for (int i = 0; i < 5; i++) {
                ParticleStar star = m_particleList[m_particleIndex];
                star.Drop(m_currentFloor.transform.position);
                m_particleIndex++;
                if (m_particleList.Count <= m_particleIndex) {
                    m_particleIndex = 0;
                }
            }
            UserManager.Instance.ChangeChoco(10);
        }

        CameraManager.Instance.MoveForce(new Vector3(0, m_beforeFloor.GetHeight() / 100.0f), 0.15f);

        // The last bonus floor hands play back to a new moving floor of the same width.
        if (m_bonusFloorCount == 0) {
            buildTower(m_currentFloor.GetWidth());
        }
    }

    private void makeFloorEffect(Floor baseFloor) {
        // Spawns one effect at each side edge of the floor, along its bottom edge. GetWidth()/200
        // is half the width in world units. The second copy is mirrored by negating x scale, which
        // is then restored so the prefab scale read here stays positive.
        float x = baseFloor.transform.position.x;
        Vector3 scale = FloorEffect.transform.localScale;
        for (int i = 0; i < 1; i++) {
            GameObject go = (GameObject)Instantiate(FloorEffect, new Vector3(x - baseFloor.GetWidth() / 200 + i / 5.0f * baseFloor.GetWidth() / 200, baseFloor.transform.position.y - m_beforeFloor.GetHeight() / 200, 0), new Quaternion());
            go.transform.localScale = scale;
            scale.x = -scale.x;
            go = (GameObject)Instantiate(FloorEffect, new Vector3(x + baseFloor.GetWidth() / 200 - i / 5.0f * baseFloor.GetWidth() / 200, baseFloor.transform.position.y - m_beforeFloor.GetHeight() / 200, 0), new Quaternion());
            go.transform.localScale = scale;
            scale.x = -scale.x;
        }
    }

    /// <summary>
    /// Stacks a new moving floor of the given width on top of m_currentFloor, which becomes
    /// m_beforeFloor.
    /// </summary>
    private void buildTower(float width) {

        m_beforeFloor = m_currentFloor;
        m_currentFloor = makeFloor(width);
        attachTower(m_beforeFloor, m_currentFloor);
        m_currentFloor.BoundPosition();
        // Callers run this before incrementing m_floor, so the floor gets the count from before
        // its own placement.
        m_currentFloor.SetFloor(m_floor);
        m_currentFloor.ChangeState(Floor.State.kMoving);
        
        m_neckList.Add(m_currentFloor);
    }

    private Floor makeFloor(float width) {
        Floor currentFloor = ((GameObject)Instantiate(FloorObject)).GetComponent<Floor>();
        // Parenting to the tower keeps attachTower's localPosition maths in tower space.
        currentFloor.transform.parent = this.transform;
        currentFloor.Initialize();
        currentFloor.SetWidth(width);
        return currentFloor;
    }

    private void attachTower(Floor baseFloor, Floor childFloor) {
        Vector3 pos = baseFloor.transform.localPosition;
        // Sizes are divided by 100 to give local units. The child's centre sits half the base
        // height plus half its own height above the base centre, so the two edges meet.
        pos.y += baseFloor.GetHeight() / 100 / 2 + childFloor.GetHeight() / 100 / 2;
        childFloor.transform.localPosition = pos;
    }

    private void buildDinosaur() {
        // Replaces the stack with a stretched neck sprite. Every floor but the first is destroyed
        // and the first is hidden.
        Vector3 pos = m_firstFloor.gameObject.transform.position;
        pos.x += m_firstFloor.GetWidth() / 100 / 2;

        foreach (Floor floor in m_neckList) {
            if (floor == m_firstFloor) {
                continue;
            }
            Destroy(floor.gameObject);
        }
        m_firstFloor.gameObject.SetActive(false);

        float orgHeight = m_neckLink.GetComponent<SpriteRenderer>().sprite.textureRect.height;
        Vector3 scale = m_neckLink.transform.localScale;
        // Scales the neck to the stack height: first-floor height times floor count, over the
        // sprite's texture height. For example, 20 floors of height 50 on a 100-high texture give
        // y scale 10.
        scale.y = m_firstFloor.GetHeight() * m_neckList.Count / orgHeight;
        m_neckLink.transform.localScale = scale;
        m_neckLink.SetActive(true);
        m_head.SetActive(true);

        Floor lastFloor = m_neckList[m_neckList.Count - 1];
        Vector3 headPos = m_head.transform.position;
        // The head goes two floor heights (in world units) above the top floor's centre.
        headPos.y = lastFloor.transform.position.y + lastFloor.GetHeight() * 2 / 100;
        m_head.transform.position = headPos;

        // With m_currentFloor null, the next tap takes the restart branch of OnTouchScreen.
        m_beforeFloor = null;
        m_currentFloor = null;
    }

    public void ResetTower() {
        m_head.SetActive(false);
        m_neckLink.SetActive(false);

        // Only the first floor is kept. buildDinosaur has already destroyed the others, and the
        // list is rebuilt holding just it.
        m_neckList.Clear();
        m_firstFloor.gameObject.SetActive(true);

        m_currentFloor = m_firstFloor;
        m_neckList.Add(m_currentFloor);

        SetDino(UserManager.Instance.CurrentDino);
    }

    private void feverStart() {
        ScreenManager.Instance.ShowFeverAppear();
        m_isFever = true;
    }

    private void stop() {
        ScreenManager.Instance.Splash(OnBuildDinosaurWhiteIn, OnBuildDinosaurWhiteOut);
        UserManager.Instance.ApplyScore(m_floor);
        UserManager.Instance.ApplyMaxSuper(m_maxSuper);

        UIManager.Instance.CloseInGameUI();
        TouchManager.Instance.isTouchEnabled = false;

        resetSuper();

        // m_floor of 10 means no floor was placed, so the ready boosters are still shown.
        // Otherwise the game boosters are, because the 10-to-11 step swapped them.
        if (m_isFever) {
            ScreenManager.Instance.ShowFeverDisappear();
        } else if (m_floor == 10) {
            UIManager.Instance.ToggleReadyBoosterUI();
        } else {
            UIManager.Instance.ToggleGameBoosterUI();
        }

        m_isFever = false;

        UIManager.Instance.SetSuperProgress(0);

        m_finishSound.Play();
    }

    private void increaseSuper() {
        m_super++;
        UIManager.Instance.SetSuperProgress(m_super);
        // The multiplier line appears only from the second SUPER in a row onward, for example
        // "SUPER!\nx3".
        UIManager.Instance.EffectMessage("SUPER!" + (m_super > 1 ? "\nx" + m_super.ToString() : string.Empty), 60);
        if (m_maxSuper < m_super) {
            m_maxSuper = m_super;
        }
    }

    private void resetSuper() {
        m_super = 0;
        UIManager.Instance.SetSuperProgress(m_super);
    }

    private bool checkFeverAndStart() {
        // Fever needs more than four SUPERs in a row, and every SUPER past four queues one bonus
        // floor: super 5 gives 1, super 7 gives 3. The return value tells callers to skip spawning
        // a moving floor, because the bonus drops will do it.
        if (4 < m_super) {
            m_bonusFloorCount = m_super - 4;
            if (!m_isFever) {
                feverStart();
                UIManager.Instance.ToggleGameBoosterUI();
            }
            return true;
        }
        return false;
    }

    public void OnTouchScreen() {
        if (ScreenManager.Instance.IsInSplash) {
            return;
        }

        // Taps are ignored while bonus floors are still dropping.
        if (0 < m_bonusFloorCount) {
            return;
        }

        // A null current floor means the dinosaur result is showing, so this tap starts the
        // restart splash.
        if (null == m_currentFloor) {
            TouchManager.Instance.isTouchEnabled = false;
            ScreenManager.Instance.Splash(OnRestartWhiteIn, OnRestartWhiteOut);
            UIManager.Instance.ToggleResultUI();
            UIManager.Instance.ToggleBottomUI();
            return;
        }

        m_currentFloor.ChangeState(Floor.State.kStop);
        
        Vector3 posBeforeFloorLeft = m_beforeFloor.transform.position;
        posBeforeFloorLeft.x -= m_beforeFloor.GetWidth() / 100 / 2;
        Vector3 posBeforeFloorRight = m_beforeFloor.transform.position;
        posBeforeFloorRight.x += m_beforeFloor.GetWidth() / 100 / 2;

        Vector3 posCurrentFloorLeft = m_currentFloor.transform.position;
        // Both current-floor edges are measured with the floor below's width.
        posCurrentFloorLeft.x -= m_beforeFloor.GetWidth() / 100 / 2;
        Vector3 posCurrentFloorRight = m_currentFloor.transform.position;
        posCurrentFloorRight.x += m_beforeFloor.GetWidth() / 100 / 2;

        float left = posCurrentFloorLeft.x;
        float right = posCurrentFloorRight.x;

        float posX = m_currentFloor.transform.position.x;
        float posAfterX = m_currentFloor.transform.position.x;

        float width = (right - left) * 100;
        float rest = m_currentFloor.GetWidth() - width;
        int direction = 0;

        // Trim trace: below at x 0, width 200 (edges -1..1); current at x 0.3 gives left -0.7 and
        // right 1.3. Right overhangs, so posX becomes 0.15, width 170 and rest 30. The falling
        // piece is centred at 1.15 and falls with direction 1.
        if (right > posBeforeFloorRight.x) {
            posX -= (right - posBeforeFloorRight.x) / 2;
            right = posBeforeFloorRight.x;
            width = (right - left) * 100;
            rest = m_currentFloor.GetWidth() - width;
            posAfterX = right + (m_currentFloor.GetWidth() - width) / 100 / 2;
            direction = 1;
        } else if (left < posBeforeFloorLeft.x) {
            posX += (posBeforeFloorLeft.x - left) / 2;
            left = posBeforeFloorLeft.x;
            width = (right - left) * 100;
            rest = m_currentFloor.GetWidth() - width;
            posAfterX = left - (m_currentFloor.GetWidth() - width) / 100 / 2;
            direction = -1;
        }

        // An overlap of 5 or less ends the game without placing the floor.
        if (width <= 5) {
            stop();
            return;
        }

        bool isSuper = false;
        bool isMoreAwesome = false;
        int choco = 0;

        // rest is the trimmed-off width: under 6.5 is SUPER, under 12 is AWESOME, and anything
        // more is a plain placement.
        if (rest < 6.5f) {
            increaseSuper();
            choco = 200;
            isSuper = true;
        } else if (rest < 12.0f) {
            isMoreAwesome = true;
            UIManager.Instance.EffectMessage("AWESOME!", 50);
            choco = 100;
        } else {
            // Integer division rounds down to a multiple of 10; for example, floor 23 gives 46/10
            // = 4, so 40 choco.
            choco = m_floor * 2 / 10 * 10;
        }

        UserManager.Instance.ChangeChoco(choco);

        if (isSuper) {
            m_superSound.PlaySound(m_super);
            // A SUPER snaps the floor to exactly the width and x of the floor below, so nothing
            // falls.
            rest = 0.0f;
            width = m_beforeFloor.GetWidth();
            posX = m_beforeFloor.transform.position.x;
        } else if (isMoreAwesome) {
        } else {
            if (m_isFever) {
                ScreenManager.Instance.ShowFeverDisappear();
                UIManager.Instance.ToggleGameBoosterUI();
            }

            m_isFever = false;

            resetSuper();
        }

        Vector3 pos = m_currentFloor.transform.position;
        pos.x = posX;
        m_currentFloor.SetPosition(pos);
        m_currentFloor.SetWidth(width);

        Floor placedFloor = m_currentFloor;
        // When fever bonus floors are queued, no moving floor is built here; the last bonus drop
        // builds it.
        if (!(isSuper && checkFeverAndStart())) {
            buildTower(m_currentFloor.GetWidth());

            if (0 < rest) {
                Floor fallFloor = makeFloor(rest);
                Vector3 fallPos = m_beforeFloor.transform.position;
                fallPos.x = posAfterX;
                fallFloor.SetPosition(fallPos);
                fallFloor.SetFallDirection(direction);
                fallFloor.ChangeState(Floor.State.kFall);
            }
        }

        makeFloorEffect(placedFloor);
        CameraManager.Instance.MoveForce(new Vector3(0, m_beforeFloor.GetHeight() / 100.0f), 0.25f);

        m_floor++;

        UIManager.Instance.SetScore(m_floor);
        UIManager.Instance.SetTutorialProgress(m_floor);

        // The first placement (10 to 11) swaps the ready boosters for the in-game boosters.
        if (m_floor == 11) {
            UIManager.Instance.ToggleReadyBoosterUI();
            UIManager.Instance.ToggleGameBoosterUI();
        }
    }

    public void OnTouchScreen(TouchPhase phase, Vector3 pos) {
        OnTouchScreen();
    }

    public void OnBuildDinosaurWhiteIn() {
        buildDinosaur();

        // Runs under the white splash, so the tower-to-dinosaur swap and camera jump happen out of
        // view.
        CameraManager.Instance.MoveForce(new Vector3(0.8f, 0.0f), 0.0f);
    }

    public void OnBuildDinosaurWhiteOut() {
        // Pulls the camera back in proportion to floors placed: for m_floor 20, y is -2.8 and z is
        // -10 - 7.3 = -17.3.
        CameraManager.Instance.MoveForce(new Vector3(-2.5f, -0.28f * (m_floor - 10), -10.0f + -7.3f * (m_floor - 10) / 10), 0.5f);

        UIManager.Instance.ToggleResultUI();
        UIManager.Instance.ToggleBottomUI();
        UIManager.Instance.SetResult(m_floor);
        SPASAdManager.Instance.ShowAdMobInterstisial();
        // stop() turned touch off; the result screen takes the tap that restarts.
        TouchManager.Instance.isTouchEnabled = true;
    }

    public void OnRestartWhiteIn() {
        // Under the white splash the camera returns to its start position and the stack is reset.
        // StartBuild follows in the white-out callback.
        CameraManager.Instance.Move(new Vector3(12.75f, 0.0f, -7.02f), 0.0f);
        ResetTower();
    }

    public void OnRestartWhiteOut() {
        GameManager.Instance.StartBuild();
        TouchManager.Instance.isTouchEnabled = true;
    }

    /// <summary>
    /// Costs 990 choco. The floor now moving falls away, and the last placed floor moves again at
    /// the width of the floor under it, with a new random speed.
    /// </summary>
    public void OnClickBtUndo() {
        if (CameraManager.Instance.CurrentState == CameraManager.State.kMove) {
            return;
        }

        int useChoco = 990;

        if(!UserManager.Instance.CheckEnoughChoco(useChoco)) {
            UIManager.Instance.EffectMessage("NOT ENOUGH CHOCO!", 40);
            return;
        }

        UserManager.Instance.ChangeChoco(-useChoco);

        m_currentFloor.ChangeState(Floor.State.kFall);
        m_beforeFloor.ChangeState(Floor.State.kMoving);
        m_neckList.Remove(m_currentFloor);
        m_currentFloor = m_beforeFloor;
        // After the removal, the list ends with the floor now moving again, so Count - 2 is the
        // floor beneath it.
        m_beforeFloor = m_neckList[m_neckList.Count - 2];
        m_currentFloor.SetWidth(m_beforeFloor.GetWidth());
        m_currentFloor.RandSpeed();

        m_floor--;

        UIManager.Instance.SetScore(m_floor);
        UIManager.Instance.SetTutorialProgress(m_floor);

        // Undoing back onto the first floor swaps the booster UIs back, mirroring the swap made at
        // floor 11.
        if (m_beforeFloor == m_firstFloor) {
            UIManager.Instance.ToggleGameBoosterUI();
            UIManager.Instance.ToggleReadyBoosterUI();
        }

        CameraManager.Instance.MoveForce(new Vector3(0, -m_beforeFloor.GetHeight() / 100.0f), 0.25f);
    }

    /// <summary>
    /// Costs 9900 choco. The moving floor falls away and ten bonus floors are stacked from the
    /// first floor; one drops now and the rest follow in Update, taking the score from 10 to 20.
    /// </summary>
    public void OnClickBtHeadStart() {
        if (CameraManager.Instance.CurrentState == CameraManager.State.kMove) {
            return;
        }

        int useChoco = 9900;

        if(!UserManager.Instance.CheckEnoughChoco(useChoco)) {
            UIManager.Instance.EffectMessage("NOT ENOUGH CHOCO!", 40);
            return;
        }

        UserManager.Instance.ChangeChoco(-useChoco);

        m_bonusFloorCount = 10;
        m_currentFloor.ChangeState(Floor.State.kFall);
        m_neckList.Remove(m_currentFloor);
        m_currentFloor = m_firstFloor;
        dropBonusFloor();

        UIManager.Instance.ToggleReadyBoosterUI();
        UIManager.Instance.ToggleGameBoosterUI();
    }

    /// <summary>
    /// Costs 9900 choco and queues five bonus floors that each count as a SUPER, which triggers
    /// fever on the fifth (see dropBonusFloor).
    /// </summary>
    public void OnClickBtFeverStart() {
        if (CameraManager.Instance.CurrentState == CameraManager.State.kMove) {
            return;
        }

        int useChoco = 9900;

        if(!UserManager.Instance.CheckEnoughChoco(useChoco)) {
            UIManager.Instance.EffectMessage("NOT ENOUGH CHOCO!", 40);
            return;
        }

        UserManager.Instance.ChangeChoco(-useChoco);

        m_isFeverStart = true;
        m_bonusFloorCount = 5;
        m_currentFloor.ChangeState(Floor.State.kFall);
        m_neckList.Remove(m_currentFloor);
        m_currentFloor = m_firstFloor;
        dropBonusFloor();

        UIManager.Instance.ToggleReadyBoosterUI();
        UIManager.Instance.ToggleGameBoosterUI();
    }

    public void OnStop() {
        stop();
    }

    /// <summary>
    /// The suffixes select head 01, body 00, floor 02 and neck 03.
    /// </summary>
    public void SetDino(int id) {
        string path = GetDinoSpritePath(id);

        m_head.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(path + "01");
        m_body.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(path + "00");
        Sprite sprite = Resources.Load<Sprite>(path + "02");
        m_firstFloor.GetComponent<SpriteRenderer>().sprite = sprite;
        // The prefab sprite is changed too, so floors made later by makeFloor use this dinosaur's
        // floor sprite.
        FloorObject.GetComponent<SpriteRenderer>().sprite = sprite;
        m_neckLink.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(path + "03");
    }

    /// <summary>
    /// Sprite sets are chosen by the id minus 2, except that id 1 maps to set 7.
    /// </summary>
    public static string GetDinoSpritePath(int id) {
        // For example, id 3 gives "Sprites/dino01_" and id 1 gives "Sprites/dino07_".
        string add = (id - 2).ToString();
        if(id == 1) add = "7";
        return "Sprites/dino0"+add+"_";
    }
}
