using UnityEngine;

public class Set_LobourPoint: MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // One point per 0.5 along x, with y a sine wave. Adding the time shifts the wave each
        // frame, so it appears to move.
        if (DrawLine.numberOfPositions > 0)
        {
            LineRenderer lineRenderer = GetComponent<LineRenderer>();
            Vector3[] positions = new Vector3[DrawLine.numberOfPositions];
            float t = Time.time;
            for (int i = 0; i < DrawLine.numberOfPositions ; i++)
            {
                positions[i] = new Vector3(i * 0.5f, Mathf.Sin(i + t), 0f);
            }
          lineRenderer.SetPositions(positions);
        }
    }
}
