/*
 * Runs a two-part lift whose movement is started by the player standing on its basket. Start reads
 * the starting heights of the "Cesta" (basket) and "Pilares" children and works out the top and
 * bottom limits for each. Update checks whether the player is on the basket, steps the child
 * Semaforo through red, yellow and green, and then switches State to GoingUp or GoingDown.
 * FixedUpdate moves both parts toward their limits each physics step, and holds them in place once
 * the move has finished.
 */
using UnityEngine;

// Controlador del comportamiento de un Forklift.
public class Forklift: MonoBehaviour {

	/// <summary>
	/// Basket speed in units per second; the pillars move at half this speed, so both parts reach
	/// their limits at the same time.
	/// </summary>
	public float MoveSpeed = 1.0f; // Velocidad de elevación
	public float HeightRange = 4;

	/// <summary>
	/// Length in seconds of each light phase. With 1.5 the light is red for 0 to 1.5 s, yellow
	/// until 3 s, green until 4.5 s, and the lift starts moving after that.
	/// </summary>
	public float mSemaforoPeriodTime = 1.5f;

	public enum eForkliftState {
		Down = 0,
		Up,
		GoingUp,
		GoingDown
	}
	/// <summary>
	/// Runs Down → GoingUp → Up → GoingDown → Down. Update starts a move and FixedUpdate finishes
	/// it.
	/// </summary>
	public eForkliftState State = eForkliftState.Down;

	private float mYDownCesta;
	private float mYUpCesta;
	private float mYDownPilares;
	private float mYUpPilares;

	private Semaforo mSemaforo;
	private GameObject mPilaresObj,mCestaObj;

	private BoxCollider2D mTrigger;
	/// <summary>
	/// Cleared when a move finishes, so the player must leave the basket before a new light cycle
	/// can start.
	/// </summary>
	private bool mTriggerEnabled = true;
	private float mTimeInTrigger;

	private AudioSource mAudioForklift;

	// Use this for initialization
	void Start () {
		mSemaforo = GetComponentInChildren<Semaforo>();
		mSemaforo.State = Semaforo.eTrafficLightState.OFF;

		foreach (Transform child in gameObject.transform) {
			if(child.gameObject.name == "Pilares") {
				mPilaresObj = child.gameObject;
			} else if(child.gameObject.name == "Cesta") {
				mCestaObj = child.gameObject;
			}
		}

		mAudioForklift = GetComponent<AudioSource> ();

		// The basket's own collider is the trigger area, so the test follows the basket as it
		// moves.
		mTrigger = mCestaObj.GetComponent<BoxCollider2D>();

		// Calculo el recorrido de las partes
		State = eForkliftState.Down;
		mYDownCesta = mCestaObj.transform.position.y;
		// The basket travels the full HeightRange and the pillars travel half of it. With a range
		// of 4, that is 4 units and 2 units above their starting heights.
		mYUpCesta = mYDownCesta + HeightRange;
		mYDownPilares = mPilaresObj.transform.position.y;
		mYUpPilares = mPilaresObj.transform.position.y + (HeightRange/2f);

	}
	
	// Update is called once per frame
	void Update () {

		// Leaving the basket turns the light off and resets both the timer and the trigger, so the
		// next visit starts again from red.
		if (!GameManager.Instance.PlayerInsideBounds (mTrigger.bounds)) {
			mSemaforo.State = Semaforo.eTrafficLightState.OFF;
			mTriggerEnabled = true;
			mTimeInTrigger = 0;
			return;
		}

		if (!mTriggerEnabled) {
			mSemaforo.State = Semaforo.eTrafficLightState.OFF;
			return;
		}

		// Gestionar el semaforo
		mTimeInTrigger += Time.deltaTime;
		if (mTimeInTrigger < mSemaforoPeriodTime) {
			mSemaforo.State = Semaforo.eTrafficLightState.Red;
		} else if (mTimeInTrigger < mSemaforoPeriodTime*2f) {
			mSemaforo.State = Semaforo.eTrafficLightState.Yellow;
		} else if (mTimeInTrigger < mSemaforoPeriodTime * 3f) {
			mSemaforo.State = Semaforo.eTrafficLightState.Green;
		} else {
			// Pins the timer just past the last phase, so it stays in this branch and stops
			// growing while the player remains on the basket.
			mTimeInTrigger = mSemaforoPeriodTime * 3f + 0.1f;
			// Gestionar la subida del forklift
			switch (State) {
			case eForkliftState.Down:
				State = eForkliftState.GoingUp;
				mAudioForklift.Play();
				break;
			case eForkliftState.Up:
				State = eForkliftState.GoingDown;
				mAudioForklift.Play();
				break;
			}
		}
	}

	void FixedUpdate() {
		switch (State) {
		case eForkliftState.GoingUp: {
				// In FixedUpdate, Time.deltaTime returns the fixed step. With MoveSpeed 1 and a
				// 0.02 s step, the basket rises 0.02 per step and needs 200 steps to cover a range
				// of 4.
				float deltaPosition = MoveSpeed * Time.deltaTime;
				float p = mCestaObj.transform.position.y + deltaPosition;
				if (p >= mYUpCesta) {
					p = mYUpCesta;
					State = eForkliftState.Up;
					mTriggerEnabled = false;
				} // Tope de altura de la cesta
				mCestaObj.GetComponent<Rigidbody2D>().MovePosition(new Vector2(mCestaObj.transform.position.x, p));
				// Pilares se muete solamente la mitad del recorrido de la cesta.
				// Pilares
				p = mPilaresObj.transform.position.y + deltaPosition/2;
				if (p > mYUpPilares) {
					p = mYUpPilares;
				} // Tope de altura de la cesta
				// The pillars are moved by setting their transform directly, while the basket is
				// moved through its Rigidbody2D.
				mPilaresObj.transform.position = new Vector2(mPilaresObj.transform.position.x, p);
			}
			break;
		case eForkliftState.GoingDown: {
				float deltaPosition = MoveSpeed * Time.deltaTime;
				float p = mCestaObj.transform.position.y - deltaPosition;
				if (p <= mYDownCesta) {
					p = mYDownCesta;
					State = eForkliftState.Down;
					mTriggerEnabled = false;
				} // Tope de altura de la cesta
				mCestaObj.GetComponent<Rigidbody2D>().MovePosition(new Vector2(mCestaObj.transform.position.x, p));
				// Pilares se muete solamente la mitad del recorrido de la cesta.
				// Pilares
				p = mPilaresObj.transform.position.y - deltaPosition/2;
				if (p < mYDownPilares) {
					p = mYDownPilares;
				} // Tope de altura de la cesta
				mPilaresObj.transform.position = new Vector2(mPilaresObj.transform.position.x, p);
			}
			break;
		// Each physics step in a resting state puts both parts back at their stored limit.
		case eForkliftState.Down:
			mCestaObj.GetComponent<Rigidbody2D>().MovePosition(new Vector2(mCestaObj.transform.position.x, mYDownCesta));
			mPilaresObj.transform.position = new Vector2(mPilaresObj.transform.position.x, mYDownPilares);
			break;
		case eForkliftState.Up:
			mCestaObj.GetComponent<Rigidbody2D>().MovePosition(new Vector2(mCestaObj.transform.position.x, mYUpCesta));
			mPilaresObj.transform.position = new Vector2(mPilaresObj.transform.position.x, mYUpPilares);
			break;
		}
	}

}
