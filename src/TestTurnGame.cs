/*
 * Holds a turn label reference and has no behavior.
 */
using UnityEngine;

public class TestTurnGame : MonoBehaviour
{
    public UILabel turnLabel;
}
