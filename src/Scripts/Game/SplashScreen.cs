/*
 * Shows the startup logos in turn and then loads the Title scene. Start queues the sprite swaps
 * and black-screen toggles on the Director, each with its number, and Update calls Director.Update
 * every frame; Awake loads the settings and hides the cursor.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	SpriteRenderer spriteRenderer;

	public Sprite MeldaTo, AlnoTra, Ixvozo;
    public SpriteRenderer black;

	void Awake ()
    {
		Storage.LoadSettings();
		spriteRenderer = GetComponent<SpriteRenderer>();
		UnityEngine.Cursor.visible = false;
	}

	void Start ()
    {
		black.enabled = true;

		Director.Enqueue(
			0.5, ScriptEvent.Do(() => {
				spriteRenderer.sprite = Ixvozo;
				black.enabled = false;
				SoundPlayer.Play("Audio/Sounds/intro-official");
			}),
			1.65, ScriptEvent.Do(() => spriteRenderer.sprite = MeldaTo),
			2.65, ScriptEvent.Do(() => spriteRenderer.sprite = AlnoTra),
			2.6, ScriptEvent.Do(() => black.enabled = true),
			2.0, ScriptEvent.Do(() => Application.LoadLevel("Title"))
		);
	}

	void Update()
    {
		Director.Update();
	}
}
