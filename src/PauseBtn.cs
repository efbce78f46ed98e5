/*
 * An empty component that GameScene assigns as LevelManager's pause button.
 */
using UnityEngine;

public class PauseBtn : MonoBehaviour {
}
