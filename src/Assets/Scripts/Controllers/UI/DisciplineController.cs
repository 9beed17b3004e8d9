/*
 * Swaps a track section's sprites between a plain floor and a marked zone, and adds or removes one
 * extra object that goes with the zone. If no renderers are assigned, it falls back to the
 * SpriteRenderer on its own GameObject; otherwise it paints every assigned renderer.
 * SwitchToFinishingLine spawns the extra object once, and SwitchToNormal destroys that instance,
 * so the two calls can alternate.
 */
using UnityEngine;

public class DisciplineController : MonoBehaviour 
{
	//Recursos para la pista
	public Sprite normalFloor;
	public Sprite zoneStart;
	public Sprite zoneFill;
	public Sprite zoneEnd;
	public SpriteRenderer[] rendererRange;
	public GameObject extraObject;
	/// <summary>
	/// The spawned copy of extraObject. A null value means none exists, which stops a second one
	/// from spawning.
	/// </summary>
	private GameObject extraObjectInstance = null;

	public void SwitchToNormal()
	{
		if(rendererRange.Length == 0 && this.GetComponent<Renderer>() as SpriteRenderer != null)
		{
			var spriteRenderer = this.GetComponent<Renderer>() as SpriteRenderer;
			spriteRenderer.sprite = normalFloor;
		}
		else
		{
			for(int i=0; i<rendererRange.Length; i++)
				rendererRange[i].sprite = normalFloor;
		}
		if(extraObject != null && extraObjectInstance != null)
		{
			GameObject.Destroy(extraObjectInstance);
			extraObjectInstance = null;
		}
	}

	public void SwitchToFinishingLine()
	{
		if(rendererRange.Length == 0 && this.GetComponent<Renderer>() as SpriteRenderer != null)
		{
			var spriteRenderer = this.GetComponent<Renderer>() as SpriteRenderer;
			spriteRenderer.sprite = zoneStart;
		}
		else
		{
			for(int i=0; i<rendererRange.Length; i++)
			{
				// The first renderer gets the start sprite, the last gets the end sprite and any
				// renderer between them gets the fill sprite. With a single renderer, only the
				// start sprite is used.
				if(i==0)rendererRange[i].sprite = zoneStart;
				else if(i==rendererRange.Length-1)rendererRange[i].sprite = zoneEnd;
				else rendererRange[i].sprite = zoneFill;
			}
		}
		if(extraObject != null && extraObjectInstance == null)
		{
			extraObjectInstance = (GameObject)Instantiate(extraObject, this.transform.position, Quaternion.identity);
		}
	}
}
