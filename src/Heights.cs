/*
 * Maps a height to its index in a fixed ascending table, or returns -1 if it is absent.
 */
using UnityEngine;

public class Heights {

    public static float[] heights = {3, 3.5f, 4, 4.5f, 5, 5.5f, 5.6f, 5.7f, 5.8f, 5.9f, 6, 6.05f, 6.1f, 6.12f, 6.14f, 6.16f, 6.17f, 6.18f, 6.19f, 6.2f, 6.21f, 6.22f, 6.23f, 6.24f, 6.25f, 6.26f, 6.27f, 6.28f, 6.29f, 6.3f};

    public static int HeightToRound (float h){
        for (int i = 0; i < heights.Length; i++) {
			// Uses an exact float match: 6.2f gives 19, and 6.201f gives -1.
			if(heights[i] == h){
                return i;
			}
		}		
		return -1;
	}
}
