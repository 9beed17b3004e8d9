/*
 * Abstract base for a single athletics event driven by a coroutine. Awake caches the sibling
 * GameMaster, the scene's UIManager and the human player, then calls the Initialize hook so
 * subclasses can grab UI parts. EventRoutine calls EventStart once, then calls EventLoop every
 * fixed step while the status is Active and eventOngoing is true. EndGameDelay clears eventOngoing
 * after a delay, which ends that loop, and EventEnd runs unless the event was cancelled. FailRound
 * and AdvanceRound track rounds and faults between attempts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public abstract class EventMaster : MonoBehaviour {

	public enum EventStatus{
		Active,
		Ended,
		Cancelled,
		Fault
	}
	/// <summary>
	/// Changed only by Reset(true), CancelEvent and setCurrentStatus; EventRoutine keeps looping
	/// only while this is Active.
	/// </summary>
	private EventStatus currentStatus;

	protected GameMaster gameMaster;
	protected UIManager uiManager;
	protected ZombieState humanPlayer;

	[HideInInspector]
	public  float
		time;
	[HideInInspector]
	public int matchRounds;
	[HideInInspector]
	public int currentRound;
    [HideInInspector]
    public int maxFailures;
    [HideInInspector]
    public int faultCount;

    public bool noOneIsPLaying;
    [HideInInspector]
    public ControlPanel cp;

    public AudioSource[] faultSounds;
    
    /// <summary>
    /// Set true by EventRoutine and false by endgame; the loop needs both this and an Active status
    /// to continue.
    /// </summary>
    public bool eventOngoing;
	protected bool startFault;
    protected bool failedLastRound = false;

	public bool isStartFault{
		get{
			return this.startFault;
		}
	}

	public abstract void EventStart ();
	public abstract void EventLoop ();
	public abstract void EndRound ();

	/// <summary>
	/// GetComponent means a GameMaster must sit on the same GameObject; the references are filled
	/// before Initialize runs, so overrides can use uiManager.
	/// </summary>
	void Awake() {
		gameMaster = GetComponent<GameMaster> ();
		uiManager = FindObjectOfType<UIManager> ();
		this.humanPlayer = gameMaster.GetHumanPlayer();
		Initialize ();
	}

	protected virtual void Initialize (){}

    public void DeactivateButtons()
    {
        uiManager.runningControls.DeactivateRunning();
        // Running controls are always switched; action controls are switched only outside a
        // running event or in hurdling110 mode.
        if (!GameMaster.RunningEvent ||
            GameMaster.CurrentGameMode == GameMaster.GameMode.hurdling110)    
            uiManager.actionControls.Deactivate(); 
    }
		
	public virtual void ActivateButtons()
	{
		uiManager.runningControls.ActivateRuninng();
		if (!GameMaster.RunningEvent ||
            GameMaster.CurrentGameMode == GameMaster.GameMode.hurdling110)    
            uiManager.actionControls.Activate();
	}

		

	public virtual void ShowMidGUI() {}

	public virtual void ShowStartingUI() {}

	public virtual void HideAllHUD() {}

	/// <summary>
	/// A full reset also clears round, status and fault counters; a partial reset keeps them and
	/// clears only the per-attempt flags.
	/// </summary>
	public virtual void Reset(bool fullReset) {
		
		if (fullReset) {
			currentRound = 0;
			currentStatus = EventStatus.Active;
			faultCount = 0;
            failedLastRound = false;
		}

        noOneIsPLaying = false;
        startFault = false;
		GameMaster.CameraFollow.SwitchToPlayer();
	}

	public void CancelEvent(){
		// Only an Active event can be cancelled; a Cancelled status makes EventRoutine skip
		// EventEnd.
		if (currentStatus == EventStatus.Active) {
			currentStatus = EventStatus.Cancelled;
			uiManager.DeactivateAllDataBoards();
			uiManager.DeactivateAllHUDGroups();
		}
	}

    protected virtual void UpdateStatusText() { }

    /// <summary>
    /// The sound is picked by the count before it is incremented, so the first fault plays
    /// faultSounds[0]. failedLastRound makes the next AdvanceRound repeat the same round.
    /// </summary>
    protected virtual void FailRound() {
        SoundManager.Instance.playSFX(faultSounds[faultCount]);
        faultCount++;
        gameMaster.CallFault();
        failedLastRound = true;
        uiManager.DeactivateAllDataBoards();
        uiManager.DeactivateAllHUDGroups();
        UpdateStatusText();
    }
    /// <summary>
    /// Sets the fault count to fails instead of adding one; the sound is still chosen by the old
    /// count.
    /// </summary>
    protected virtual void FailRound(int fails)
    {
        SoundManager.Instance.playSFX(faultSounds[faultCount]);
        faultCount = fails;
        gameMaster.CallFault();
        failedLastRound = true;
        uiManager.DeactivateAllDataBoards();
        uiManager.DeactivateAllHUDGroups();
        UpdateStatusText();
    }

	public virtual void StartFault() {
		this.startFault = true;
	}

	/// <summary>
	/// A failed round is retried with its faults kept. Otherwise the round advances and faults
	/// clear: after a fail in round 1 the round stays 1, and the next success moves to round 2 with
	/// faultCount 0.
	/// </summary>
	public virtual void AdvanceRound() {
        if (failedLastRound)
        {
            failedLastRound = false;
        }
        else
        {
            currentRound++;
            faultCount = 0;
        } 
	}

	public void EndGameDelay(float t) {
        GameFlowManager.QuitPauseUI();
        GameMaster.SetAllowPause(false);
		// Invoke looks the method up by its string name, so renaming endgame silently stops the
		// event from ending.
		Invoke("endgame", t);
	}
		
	private void endgame() {
		eventOngoing = false;
	}

	public virtual IEnumerator EventRoutine () {

		EventStart ();
		gameMaster.CheckGameDelay ();
		
		eventOngoing = true;
		// While paused, EventLoop is skipped but the loop keeps waiting on fixed steps, so the
		// event resumes where it was.
		while (currentStatus == EventStatus.Active && eventOngoing) {
            if (GameFlowManager.CurrentFlowStatus != GameFlowManager.FlowStatus.Paused) {
                EventLoop();
            }
			yield return new WaitForFixedUpdate();
		}

		// EventEnd runs for Ended, Fault, or Active with eventOngoing cleared.
		if (currentStatus != EventStatus.Cancelled) {
            EventEnd();
		}

		yield return null;
	}

	public virtual void EventEnd ()
    {
		gameMaster.stopChecking();
		gameMaster.ActionInputReleased();
        // Sends a synthetic pointer-up to the action controls' EventTrigger so a held button is
        // released; this needs an EventSystem on the uiManager's GameObject.
        uiManager.actionControls.GetComponent<EventTrigger>().OnPointerUp(new PointerEventData(uiManager.gameObject.GetComponent<EventSystem>()));
	}

	public void setCurrentStatus(EventStatus st){
		currentStatus = st;

		// An Ended status also raises GameMaster.instance.endMatch.
		if (currentStatus == EventStatus.Ended) {
			GameMaster.instance.endMatch = true;
		}
	}

	public EventStatus getCurrentStatus(){
		return currentStatus;
	}
}
