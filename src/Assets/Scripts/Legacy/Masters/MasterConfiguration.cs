/*
 * Holds four slow-motion scale values set in the inspector; the constructor and UpdateValues have
 * empty bodies.
 */
using UnityEngine;

public class MasterConfiguration : MonoBehaviour {

	public float slowMotionScaleJump;
	public float slowMotionScalePole;
	public float slowMotionScaleJavelin;
	public float slowMotionScaleHammer;

	public MasterConfiguration()
	{
	}

	public void UpdateValues()
	{

	}

}
