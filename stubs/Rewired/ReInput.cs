// Stand-in for the Rewired input plug-in: players' actions and the controller used last, set by
// the host in place of the devices.
using System.Collections.Generic;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick, Custom }

    public class Controller
    {
        public ControllerType type;
    }

    public class Player
    {
        private readonly HashSet<string> buttonsDown = new HashSet<string>();
        private readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// GetButtonDown stays true on every call until the host calls SetButtonDown(false), unlike
        /// Rewired, where it is true only in the frame the button went down.
        /// </summary>
        public bool GetButtonDown(string actionName) => buttonsDown.Contains(actionName);

        public float GetAxisRaw(string actionName) => axes.TryGetValue(actionName, out float value) ? value : 0;

        // The host's side: what the devices hold.
        public void SetButtonDown(string actionName, bool down)
        {
            if (down) buttonsDown.Add(actionName);
            else buttonsDown.Remove(actionName);
        }

        public void SetAxis(string actionName, float value)
        {
            axes[actionName] = value;
        }
    }

    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly ControllerHelper controllers = new ControllerHelper();

        public class PlayerHelper
        {
            private readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            public Player GetPlayer(int playerId)
            {
                if (!byId.ContainsKey(playerId)) byId[playerId] = new Player();
                return byId[playerId];
            }
        }

        public class ControllerHelper
        {
            private Controller lastActive;

            // Null until a controller was used.
            public Controller GetLastActiveController() => lastActive;

            public void SetLastActiveController(ControllerType? type)
            {
                lastActive = type == null ? null : new Controller { type = type.Value };
            }
        }
    }
}
