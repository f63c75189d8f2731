/*
 * Polls one Rewired player's named action each frame and turns it into UnityEvents. These are a
 * button press, positive or negative axis steps throttled by a repeat timer, and an idle event
 * while the axis sits inside the deadzone. The player is looked up again by number every frame.
 */
using UnityEngine;
using Rewired;
using UnityEngine.Events;

public class UIInputMenuItem : MonoBehaviour
{
    public int      playerNumber;
    public Player   player;
    public string   inputName;

    public UnityEvent   OnButtonDown;
    public UnityEvent   OnPositiveAxis;
    public UnityEvent   OnNegativeAxis;
    public UnityEvent   OnIdleAxis;

    private float       timer;
    public float        deadzone = 0.1f;
    public float        inputActionsDuration = 0.2f;

    private void Awake()
    {
        // Backdates the timer so the first axis movement fires at once instead of waiting
        // inputActionsDuration.
        timer = Time.time - inputActionsDuration;
    }

    void OnEnable()
    {
        if (IsPlayerAvailable())
        {
            player = ReInput.players.GetPlayer(playerNumber);
        }
    }

    private void Update()
    {
        if (IsPlayerAvailable())
        {
            player = ReInput.players.GetPlayer(playerNumber);
            if (player.GetButtonDown(inputName))
            {
                OnButtonDown.Invoke();
            }
            // Both directions share one timer, so a held stick fires once per
            // inputActionsDuration; at 0.2 s that is five steps a second.
            if (player.GetAxisRaw(inputName) > 0 && CheckMovement())
            {
                OnPositiveAxis.Invoke();
            }

            if (player.GetAxisRaw(inputName) < 0 && CheckMovement())
            {
                OnNegativeAxis.Invoke();
            }

            // Idle only inside the deadzone; this check leaves the repeat timer alone.
            if (Mathf.Abs(player.GetAxisRaw(inputName)) < deadzone)
            {
                OnIdleAxis.Invoke();
            }
        }
    }

    private bool CheckMovement()
    {
        float inputValue = player.GetAxisRaw(inputName);
        // A raw value between zero and the deadzone, such as 0.05 with deadzone 0.1, passes the
        // sign check in Update but fails here, so no axis event fires. A value exactly at the
        // deadzone counts as movement, not idle.
        if (inputValue >= deadzone || inputValue <= -deadzone)
        {
            if (Time.time - timer >= inputActionsDuration)
            {
                timer = Time.time;
                return true;
            }
        }
        return false;
    }

    private bool IsPlayerAvailable()
    {
        return true;
    }
}
