/*
 * A HUD touch button whose private OnMenu, OnReset and OnTurbo run when named in the inherited
 * touchButton callback strings. They open the HUD menu, reset the player car or apply turbo.
 * Update keeps retrying the player lookup.
 */
using UnityEngine;

public class hudButtonBehaviour : touchButton {

	public PlayerCar_Engine _playerCarEngine;
	
	private void OnMenu() {	
		GameObject.FindWithTag("GameController").GetComponent<HUD>().SetIsMenu(true);

	}

	private void OnReset() {	
		
		
		if(_playerCarEngine){
			_playerCarEngine.ResetPlayerCar();
		}
	}

	private void OnTurbo() {		
		if(GameObject.FindWithTag("Player")){
			GameObject.FindWithTag("Player").GetComponent<TurboColliderDetector>().ApplyTurbo();
		}
	}
	

	// Update is called once per frame
	public override void Update () {
		base.Update();

		if(_playerCarEngine == null && GameObject.FindWithTag("Player")){
			_playerCarEngine = GameObject.FindWithTag("Player").GetComponent<PlayerCar_Engine>();
		}

		// When user press Esc, bring up MainMenu
		if(Application.platform == RuntimePlatform.Android) {
			// GetKey is true on every frame the key is held, so OnMenu repeats while Escape stays
			// down.
			if(Input.GetKey(KeyCode.Escape) == true){
				OnMenu();
			}
		}
	}
}
