/*
 * Draws a fading green laser between two points and damages enemies that touch it. laser_setPoint
 * adds a trigger edge collider along the segment. Update redraws the line and lowers its alpha
 * each frame. When alpha reaches zero, the laser reports itself as spent to player_control (type
 * 5) and destroys itself.
 */
using UnityEngine;

public class laser_play : MonoBehaviour {

	private float fadeRate;
	private float defValue;
	private GameObject bullet_state;
	public GameObject effect_obj_break_little;

	// レーザー関係
	private double power = 0.1d;
	private float fadeTime = 600.0f;
	private Vector3 pos_Start = new Vector3 ();
	private Vector3 pos_End = new Vector3 ();
	private EdgeCollider2D ec;
	private Vector2[] colliderPoint = new Vector2[2];

	void Start () {

		this.bullet_state = GameObject.Find ("bullet_status");

		this.bullet_state.GetComponent<bullet_status_Manager> ().set_bullet_linelifespan (ref this.fadeTime);
		this.bullet_state.GetComponent<bullet_status_Manager> ().set_bullet_line_power (ref this.power);

		// fadeTime is scaled after bullet_status_Manager has had the chance to set it through the
		// ref argument. Alpha starts at 1 and drops by 1/fadeTime per frame, so the default 600
		// fades over 36000 frames.
		this.fadeTime *= 60;

		this.fadeRate = 1;
		this.defValue = this.fadeRate / this.fadeTime;

		this.GetComponent<LineRenderer> ().startWidth = 10f;
		this.GetComponent<LineRenderer> ().endWidth = 10f;

		this.GetComponent<LineRenderer> ().positionCount = 2;

	}

	public void laser_setPoint(Vector3 p1, Vector3 p2){
		this.pos_Start = p1;
		this.pos_End = p2;

		// The object is moved to the origin so the collider points, which are local to the
		// transform, match the world-space endpoints.
		this.transform.position = Vector3.zero;

		ec = gameObject.AddComponent<EdgeCollider2D>();
		this.colliderPoint[0] = new Vector2 (this.pos_Start.x, this.pos_Start.y);
		this.colliderPoint[1] = new Vector2 (this.pos_End.x, this.pos_End.y);
		ec.points = this.colliderPoint;
		ec.isTrigger = true;	}

	// Update is called once per frame
	void Update () {

		this.GetComponent<LineRenderer> ().SetPosition (0, this.pos_Start);
		this.GetComponent<LineRenderer> ().SetPosition (1, this.pos_End);

		this.fadeRate -= this.defValue;
		this.GetComponent<LineRenderer> ().startColor = new Color (0.0f, 1.0f, 0.0f, this.fadeRate);
		this.GetComponent<LineRenderer> ().endColor = new Color (0.0f, 1.0f, 0.0f, this.fadeRate);

		if (this.fadeRate <= 0) {
			GameObject.Find ("player").GetComponent<player_control> ().shootingBulletsCountUp (5);//5: laser
			Destroy (this.gameObject);
		}
	}

	void OnTriggerStay2D(Collider2D other){

		// Only instantiated enemy clones match the name. Damage and an effect are applied on every
		// physics step the enemy stays inside the trigger.
		if (other.name == "enemy(Clone)") {
			Instantiate (
				this.effect_obj_break_little, 
				other.transform.position, 
				Quaternion.identity);

			other.gameObject.GetComponent<enemy> ().enemyHP_sub(this.power);
		}

	}

}
