using UnityEngine;

public class bullet_line : MonoBehaviour {

	public int number;		//発射順の番号 (player_controlが設定)

}
