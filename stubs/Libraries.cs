// Stand-ins for outside libraries: Sdkbox's in-app purchase Product (no store is reached and no
// purchase is made here), the Invector character controller's shooter manager, third-person
// controller and Damage, and iTween's camera fade.
using System;
using System.Collections;
using UnityEngine;

namespace Sdkbox {

	public class Product {
		public string name;
		public string id;
	}
}

namespace Invector.CharacterController {

	public class vThirdPersonController : MonoBehaviour {

		public float currentHealth = 100;

		public void TakeDamage(Damage damage, bool hitReaction = true) {
			currentHealth -= damage.damageValue;
		}
	}
}

public class Damage {
	public int damageValue;
}

/// <summary>Holds the weapon in the character's right hand.</summary>
public class vShooterManager : MonoBehaviour {

	public GameObject rightWeapon;

	public void SetRightWeapon(GameObject weapon) {
		rightWeapon = weapon;
	}
}

/// <summary>The camera fade: a screen cover whose amount moves to a target over a time.</summary>
public class iTween : MonoBehaviour {

	static iTween fade;
	public float amount;
	float from, to, duration, elapsed;

	public static void CameraFadeAdd() {
		if (fade == null) {
			fade = new GameObject("iTween Camera Fade").AddComponent<iTween>();
		}
	}

	public static void CameraFadeTo(Hashtable args) {
		fade.from = fade.amount;
		fade.to = Convert.ToSingle(args["amount"]);
		fade.duration = Convert.ToSingle(args["time"]);
		fade.elapsed = 0;
	}

	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	void Update() {
		elapsed += Time.deltaTime;
		amount = Mathf.Lerp(from, to, duration > 0 ? elapsed / duration : 1);
	}
}
