using UnityEngine;

public class ParallaxController : MonoBehaviour
{
    // Amounts to how far away from 0 the camera is at most. Expects X orientation
    public float horizontalBound;


    // Amounts to how much the layers are allowed to swing within
    public float[] layerHorizontalSlack;


    ParallaxLayer[] parallaxLayers;


    /// <summary>
    /// The slack array must have one entry per child layer, matched by index; a mismatch throws.
    /// </summary>
    private void Awake()
    {
        // The camera should hold a number of children equal to the number of slacks given
        
        
        if (layerHorizontalSlack.Length != transform.childCount)
        {
            throw new System.Exception("ParallaxController must have equal amount slacks as children");
        }


        parallaxLayers = new ParallaxLayer[transform.childCount];
        for(int i = 0; i < parallaxLayers.Length; i++)
        {
            parallaxLayers[i] = new ParallaxLayer(transform.GetChild(i), horizontalBound, layerHorizontalSlack[i]);
        }
    }

    private void Update()
    {
        foreach(ParallaxLayer l in parallaxLayers)
        {
            l.MoveLayer(GetComponent<Camera>().transform.position);
        }
    }
    private class ParallaxLayer
    {
        Vector3 originalPosition;
        Transform tr;
        float bound;
        float slack;

        public ParallaxLayer(Transform transform, float bound, float slack)
        {
            originalPosition = transform.localPosition;
            tr = transform;
            this.bound = bound;
            this.slack = slack;
        }
        
        // The camera X position, -bound <= X <= bound
        // layer slack  should be the half of extra pixels 
        public void MoveLayer(Vector3 cameraPosition)
        {
            float percentage = (cameraPosition.x / bound) * -1f;

            Vector3 newPosition = new Vector3(originalPosition.x + slack * percentage, originalPosition.y, originalPosition.z);

            tr.localPosition = newPosition;
        }
    }
}
