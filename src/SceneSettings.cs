/*
 * Serializable container holding one flag that marks scene initialization.
 */
using UnityEngine;

[System.Serializable]
public class SceneSettings {

	public bool sceneInitialized;
}
