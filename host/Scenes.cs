// The game's scenes, prefabs and assets, built as its Unity scenes would hold them (serialized fields set before
// Awake), and the status line: what the screen would show. Art and sound are blank: clips are silent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PinAway.Audio;
using PinAway.Enemies;
using PinAway.Enemies.Controllers;
using PinAway.Health;
using PinAway.Input;
using PinAway.Pin;
using PinAway.UI;
using PinAway.UI.Views;
using PinAway.UI.Views.Death;
using PinAway.UI.Views.HealthView;
using PinAway.UI.Views.Pause;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace PinAway.Host
{
    /// <summary>
    /// Register hands StandIn the scene builders and the prefab and asset factories. Each builder
    /// lays out a scene's objects, sets their serialized fields by name through Set, and keeps in
    /// static fields whatever Status later reads.
    /// </summary>
    static class Scenes
    {
        /// <summary>
        /// The ball goes on layer 6 and the obstacle on layer 7. The simple pin's masks are built
        /// from the same numbers: 1 &lt;&lt; 6 = 64 and 1 &lt;&lt; 7 = 128.
        /// </summary>
        const int PlayerLayer = 6, ObstacleLayer = 7;
        /// <summary>
        /// Menu button images and labels start as fully transparent white, with alpha 0.
        /// </summary>
        static readonly Color Clear = new Color(1, 1, 1, 0);
        /// <summary>
        /// One looping 60 s music clip, plus two short one-shot clips shared by the menu buttons.
        /// </summary>
        static readonly AudioClipData Music = Clip("Music", 60, loop: true), Hover = Clip("Hover", 0.2f), Click = Clip("Click", 0.3f);

        // What the status line reads, from the scene built last.
        static TextMeshProUGUI spaceBar;
        static Image footer;
        static RectTransform balls;
        static GameObject credits, winPanel;
        static (Button button, Image image, TextMeshProUGUI text)[] buttons;
        static PlayerController player;
        static Slider slider;
        static UIViewBase[] views;
        static Transform loadingBall;

        /// <summary>
        /// Main calls this before loading the first scene. Prefab factories run on each
        /// instantiation, so every loading screen is new and loadingBall points at the newest one.
        /// </summary>
        public static void Register()
        {
            StandIn.RegisterScene(ScenesConstants.MainMenu, MainMenu);
            StandIn.RegisterScene(ScenesConstants.Gameplay, Gameplay);
            StandIn.RegisterPrefab(AddressablesConstants.Paths.AudioService, () => Add<AudioService>(new GameObject("AudioService")).gameObject);
            StandIn.RegisterPrefab(AddressablesConstants.Paths.LoadingScreen, () =>
            {
                var screen = new GameObject("Loading screen");
                loadingBall = Make("Bowling ball", screen).transform;
                Add<LoadingScreenController>(screen, "bowlingBall", loadingBall, "rotationSpeed", 180f);
                return screen;
            });
            // The names must match fields of EnemyData or of a base class, and the two masks
            // select the layers above.
            var simplePin = Set(ScriptableObject.CreateInstance<EnemyData>(), "enemyType", EnemyType.SimplePin,
                "destinationPickUpRadius", 3f, "angle", 90f, "rayCount", 30, "radius", 12f,
                "playerLayerMask", (LayerMask)(1 << PlayerLayer), "obstacleLayerMask", (LayerMask)(1 << ObstacleLayer));
            simplePin.name = "SimplePin";
            // Registered under the enemies label, so loading that label yields this one asset.
            StandIn.RegisterAssets(AddressablesConstants.Labels.Enemies, simplePin);
        }

        static void MainMenu()
        {
            Add<Loader>(Make("Loader"));
            var canvas = Make("Canvas");
            Add<Canvas>(canvas);
            // The credits panel starts closed. Its Back button lives inside it and gets no hover
            // sound.
            credits = Make("Credits panel", canvas, active: false);
            var back = MenuButton("Back", credits, true, hover: null).button;
            // The balls start at x -300, on waypoint A; the two waypoints sit 600 apart, at -300
            // and 300.
            balls = Rect("Balls", canvas, -300);
            var waypoints = new[] { Rect("Waypoint A", canvas, -300), Rect("Waypoint B", canvas, 300) };
            spaceBar = Add<TextMeshProUGUI>(Make("Space bar", canvas));
            footer = Add<Image>(Make("Footer", canvas));
            // Order matters: entries 0, 1 and 2 fill the start, credits and quit fields and the
            // same positions of the image and text arrays. Only the Credits button starts active.
            buttons = new[] { MenuButton("Start", canvas, false, Hover), MenuButton("Credits", canvas, true, Hover), MenuButton("Quit", canvas, false, Hover) };
            Add<MenuController>(Make("Menu"), "creditsPanel", credits, "creditsBackButton", back, "music", Music,
                "balls", balls.gameObject, "waypoints", waypoints, "moveDuration", 2f, "spaceBar", spaceBar, "footer", footer,
                "startButton", buttons[0].button, "creditsButton", buttons[1].button, "quitButton", buttons[2].button,
                "buttonsImage", buttons.Select(b => b.image).ToArray(), "buttonsText", buttons.Select(b => b.text).ToArray());
        }

        /// <summary>
        /// Builds one button from an Image on the object, a child label, and a UiAudioDispatcher
        /// with the given hover clip (null for none) and the shared click clip. The Button is added
        /// last and returned together with its image and label.
        /// </summary>
        static (Button button, Image image, TextMeshProUGUI text) MenuButton(string name, GameObject parent, bool shown, AudioClipData hover)
        {
            var go = Make(name, parent, shown);
            var image = Add<Image>(go);
            var text = Add<TextMeshProUGUI>(Make(name + " label", go));
            image.color = text.color = Clear;
            Add<UiAudioDispatcher>(go, "hoverClip", hover, "clickClip", Click);
            return (Add<Button>(go), image, text);
        }

        static RectTransform Rect(string name, GameObject parent, float x)
        {
            var rect = new GameObject(name).AddComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(x, 0);
            rect.SetParent(parent.transform);
            return rect;
        }

        /// <summary>
        /// Lays the level out on the XZ plane. The ball sits at the origin and the pin at z -13. An
        /// obstacle of radius 1.5 sits at z -8 on the line between them, and a win trigger of
        /// radius 1 sits at x 10. Objects are made before the components that point at them, and
        /// GameplayManager comes last.
        /// </summary>
        static void Gameplay()
        {
            var canvas = Make("Canvas");
            var ui = Make("UI", canvas);
            GameObject health = Make("Health", ui), healthPanel = Make("Health panel", health);
            GameObject pause = Make("Pause", ui), pausePanel = Make("Pause panel", pause);
            GameObject death = Make("Death", ui), deathPanel = Make("Death panel", death);
            slider = Add<Slider>(Make("Health bar", healthPanel));
            slider.value = 1;
            // Status lists open views in this order: health, pause, death.
            views = new[]
            {
                View<HealthUiView>(health, "healthUiPanel", Add<HealthUiPanel>(healthPanel, "sliderHP", slider)),
                View<PauseUiView>(pause, "pauseUiPanel", Add<PauseUiPanel>(pausePanel,
                    "resumeButton", Add<Button>(Make("Resume", pausePanel)), "quitButton", Add<Button>(Make("Quit", pausePanel)))),
                View<DeathUiView>(death, "deathUiPanel", Add<DeathUiPanel>(deathPanel, "background", Picture("Background", deathPanel),
                    "blood", Picture("Blood", deathPanel), "ball", Picture("Death ball", deathPanel), "deathText", Picture("Death text", deathPanel),
                    "deathSound", Add<AudioSource>(Make("Death sound", deathPanel))))
            };

            var ball = Make("Ball", null, true, new Vector3(0, 0, 0));
            ball.tag = Tags.Player;
            ball.layer = PlayerLayer;
            Add<SphereCollider>(ball).radius = 0.5f;
            var body = Add<Rigidbody>(ball);
            body.drag = 0.8f;
            player = Add<PlayerController>(ball, "rigidbody", body, "healthController", Add<HealthController>(ball),
                "moveSpeed", 3f, "rolling", Add<AudioSource>(Make("Rolling", ball)));

            // An inactive holder. The FOV under it is inactive in the hierarchy, so Status, which
            // finds renderers with FindObjectsOfType, does not see it while it stays here.
            var prefabs = Make("Prefabs", null, false);
            var fov = Make("FOV", prefabs);
            Add<MeshFilter>(fov);
            Add<MeshRenderer>(fov);
            var pin = Make("Pin", null, true, new Vector3(0, 0, -13));
            var agent = Add<NavMeshAgent>(pin);
            agent.speed = 1;
            agent.stoppingDistance = 0.8f;
            Add<SimplePinController>(pin, "agent", agent, "animator", Add<Animator>(pin), "relaxTime", 1.5f,
                "walkingSound", Add<AudioSource>(Make("Pin walking", pin)), "hit", Add<AudioSource>(Make("Pin hit", pin)), "fovMeshObject", fov);

            var obstacle = Make("Obstacle", null, true, new Vector3(0, 0, -8));
            obstacle.layer = ObstacleLayer;
            Add<SphereCollider>(obstacle).radius = 1.5f;

            // The win panel starts hidden. DetectWin on the trigger holds the panel, and
            // UIWinPanel holds the DetectWin.
            winPanel = Make("Win panel", canvas, false);
            var winZone = Make("Win zone", null, true, new Vector3(10, 0, 0));
            var zone = Add<SphereCollider>(winZone);
            zone.isTrigger = true;
            zone.radius = 1;
            Add<UIWinPanel>(winPanel, "background", Picture("Background", winPanel), "ball", Picture("Win ball", winPanel),
                "winText", Picture("Win text", winPanel), "winSound", Add<AudioSource>(Make("Win sound", winPanel)),
                "detectWin", Add<DetectWin>(winZone, "winPanel", winPanel));

            Add<GameplayManager>(Make("Gameplay"), "playerController", player, "gameCamera", Add<Camera>(Make("Main Camera")),
                "canvas", Add<Canvas>(canvas), "uiManager", Add<UIManager>(ui), "enemiesManager", Add<EnemiesManager>(Make("Enemies")));
        }

        /// <summary>
        /// Gives a view object a CanvasGroup, then sets the view's canvasGroup field and its panel
        /// field.
        /// </summary>
        static UIViewBase View<T>(GameObject view, string panelField, UIPanelBase panel) where T : UIViewBase =>
            Add<T>(view, "canvasGroup", Add<CanvasGroup>(view), panelField, panel);

        static Image Picture(string name, GameObject parent) => Add<Image>(Make(name, parent));

        /// <summary>
        /// The parent is set before the position, so the position is in world space. SetActive
        /// comes last, and a null parent leaves the object at the root.
        /// </summary>
        static GameObject Make(string name, GameObject parent = null, bool active = true, Vector3 position = default)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent?.transform);
            go.transform.position = position;
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// Adds the component, then sets fields passed as alternating name and value arguments.
        /// </summary>
        static T Add<T>(GameObject go, params object[] fields) where T : Component => Set(go.AddComponent<T>(), fields);

        /// <summary>
        /// Walks the arguments two at a time. An odd count leaves the last name without a value, so
        /// fields[i + 1] throws, and a value of the wrong type makes SetValue throw.
        /// </summary>
        static T Set<T>(T target, params object[] fields)
        {
            for (var i = 0; i < fields.Length; i += 2)
                Field(target.GetType(), (string)fields[i]).SetValue(target, fields[i + 1]);
            return target;
        }

        /// <summary>
        /// GetField does not return private fields declared in a base class, so the search climbs
        /// BaseType itself. A name found nowhere ends at a null type and a NullReferenceException.
        /// </summary>
        static FieldInfo Field(Type type, string name) =>
            type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);

        /// <summary>
        /// Mono clips at 44100 Hz, so 0.2 s gives 8820 samples. A looping clip gets fadeIn and no
        /// destroyOnFinish; any other clip gets the reverse.
        /// </summary>
        static AudioClipData Clip(string name, float seconds, bool loop = false)
        {
            var clip = Set(ScriptableObject.CreateInstance<AudioClipData>(), "clip", AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false),
                "loop", loop, "destroyOnFinish", !loop, "fadeIn", loop);
            clip.name = name;
            return clip;
        }

        /// <summary>
        /// Joins the parts with " | ": the common parts first, then any for the loading screen and
        /// for the active scene, all read from the fields of the scene built last.
        /// </summary>
        public static string Status()
        {
            var scene = SceneManager.GetActiveScene().buildIndex;
            // Names each object whose AudioSource is playing and marks the looping ones; with none
            // playing, it prints none.
            var sounds = Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.gameObject.name + (s.loop ? " (loop)" : ""));
            var parts = new List<string>
            {
                $"scene {scene}", $"timeScale {Time.timeScale:0.##}", $"cursor {(Cursor.visible ? "shown" : "hidden")} {Cursor.lockState}",
                $"sounds: {string.Join(", ", sounds.DefaultIfEmpty("none"))}"
            };
            if (Object.FindObjectsOfType<LoadingScreenController>().Any())
                parts.Add($"loading screen, ball turned {loadingBall.eulerAngles.y:0}°");
            if (scene == ScenesConstants.MainMenu)
            {
                parts.Add($"space bar {Shown(spaceBar)}, footer {Shown(footer)}, balls at x {balls.anchoredPosition.x:0}");
                parts.Add("buttons: " + string.Join(", ", buttons.Select(b => $"{b.button.gameObject.name} {Shown(b.image)}/{Shown(b.text)}")));
                parts.Add($"credits {(credits.activeSelf ? "open" : "closed")}");
            }
            else if (scene == ScenesConstants.Gameplay)
            {
                // A FOV material whose _SeesPlayer is 1 means its pin sees the ball; a value that
                // was never set reads 0.
                var seesPlayer = Shader.PropertyToID("_SeesPlayer");
                var fovs = Object.FindObjectsOfType<MeshRenderer>();
                var position = player.transform.position;
                // InputListener is read only once MainApplication is initialized.
                if (MainApplication.Initialized)
                    parts.Add($"input {InputListener.Instance.CurrentGameplayActions.name}");
                parts.Add($"ball ({position.x:0.00}, {position.z:0.00}) health {player.HealthController.CurrentHealth} slider {slider.value:0.00}");
                foreach (var pin in Object.FindObjectsOfType<EnemyController>().Select(p => p.transform.position))
                {
                    // A FOV renderer belongs to a pin when it lies within 0.01 of the pin's
                    // position; if none does, the line reads no FOV.
                    var fov = fovs.FirstOrDefault(f => Vector3.Distance(f.transform.position, pin) < 0.01f);
                    var sees = fov == null ? "no FOV" : fov.material.GetInt(seesPlayer) == 1 ? "sees the ball" : "does not see the ball";
                    parts.Add($"pin ({pin.x:0.00}, {pin.z:0.00}) {sees}");
                }
                parts.Add($"open views: {string.Join(", ", views.Where(v => v.IsOpen).Select(v => v.gameObject.name).DefaultIfEmpty("none"))}");
                parts.Add($"win panel {(winPanel.activeSelf ? "shown" : "hidden")}");
            }
            return string.Join(" | ", parts);
        }

        /// <summary>
        /// Prints the alpha to two places while the graphic's object is active in the hierarchy,
        /// otherwise hidden, so a parent turned off hides it too.
        /// </summary>
        static string Shown(Graphic graphic) => graphic.gameObject.activeInHierarchy ? $"{graphic.color.a:0.00}" : "hidden";
    }
}
