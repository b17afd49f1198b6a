// The host's part: the scenes Unity would load, built as GameObjects with the game's own components and
// the Inspector values a scene would hold. No game logic lives here.
using UnityEngine;
using static DropsyExample.Build;

namespace DropsyExample
{
	public static class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("Splash", Splash);
			Engine.RegisterScene("Title", Title);
			Engine.RegisterScene("Video Intro", VideoIntro);
			Engine.RegisterScene("Video Circus", VideoCircus);
			Interface.Register();
			Rooms.Register();
		}

		static void Splash()
		{
			Camera("Camera", 0, 0);
			var black = Obj("Black", 0, 0, null, -1).Renderer("black");
			Obj("Splash Screen").Add<SplashScreen>(s => {
				s.MeldaTo = Sprite("meldato logo");
				s.AlnoTra = Sprite("alnotra logo");
				s.Ixvozo = Sprite("ixvozo logo");
				s.black = black;
			}).gameObject.Renderer();
			var audio = Obj("Audio");
			audio.Add<SoundPlayer>(s => s.source = audio.Audio());
		}

		static void Title()
		{
			Camera("Camera", 0, 0);
			Obj("Title Screen").Add<TitleScreen>().gameObject.Renderer("title");
			Obj("Cursor").Renderer("cursor");
			var buttons = Obj("Buttons", 0, -50);
			int x = -48;
			foreach (var name in new[] { "Play", "Restart", "Quit" })
			{
				var b = Obj(name, x, 0, buttons.transform);
				b.Poly(40, 16);
				b.Renderer();
				b.Add<ClickSprite>(c => {
					c.normal = Sprite(name.ToLower() + " button");
					c.hover = Sprite(name.ToLower() + " button hover");
					c.pressed = Sprite(name.ToLower() + " button pressed");
				});
				x += 48;
			}
			Obj("Clicker", 0, -50).Renderer("click to start");
		}

		static void VideoIntro()
		{
			var intro = Resources.Load<MovieTexture>("Video/intro");
			intro.duration = intro.audioClip.length = 7; // the intro's length
			Video("intro", "Bigtop Living Area");
		}

		/// <summary>The video after the act on opening night; the police chase goes on in the Plains.</summary>
		static void VideoCircus() { Video("circus", "Plains"); }

		static void Video(string filename, string next)
		{
			Camera("TextureDisplayCamera", 0, 0);
			Obj("CameraBinder", 0, 0).Box(320, 180).gameObject.Add<CameraBinder>(); // for the game's camera, kept from the rooms
			var video = Obj("Video");
			video.Renderer();
			video.Audio();
			video.Add<AutoVideo>(v => { v.filename = filename; v.JumpToSceneOnFinish = next; });
		}
	}
}
