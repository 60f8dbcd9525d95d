/*
 * A brake touch button: its private OnBreak and OnBreakRelease set the player car's brake when
 * named in the inherited touchButton callback strings. The player engine is looked up by tag each
 * frame until found.
 */
using UnityEngine;

public class breakButtonBehaviour : touchButton {
	public PlayerCar_Engine _playerCarEngine;
	// Use this for initialization
	public override void Start () {
		base.Start();
	}

	private void OnBreak() {
		_playerCarEngine.SetBrake(true);
	}

	private void OnBreakRelease() {
		try {
			_playerCarEngine.SetBrake(false);
		} catch {}
	}
	// Update is called once per frame
	public override void Update () {
		base.Update();

		if (_playerCarEngine == null) {
			try {
				_playerCarEngine = GameObject.FindWithTag("Player").GetComponent<PlayerCar_Engine>();
			} catch {}
		}
	}
}
