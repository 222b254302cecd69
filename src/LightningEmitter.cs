/*
 * Draws flickering lightning from this object to each receiver with LineRenderers and removes
 * itself after a short delay. InitialiseLineRenderers replaces any child line renderers with
 * branchesPerReceiver lines per receiver. Update, at most lightningFrequency times a second, lays
 * each line from the emitter to its receiver through evenly spaced points moved by random jitter.
 * When timedelay runs out, it adds one to FightReport's shot count and destroys the object.
 */
using UnityEngine;

public class LightningEmitter : MonoBehaviour {
    public int branchesPerReceiver = 1;
    public int sectionsPerBranch = 10;
    public float lightningBoltJitter = 5f;//抖动的
    public float lightningWidth = 1f;
    public Material lightningMaterial;
    public float lightningFrequency = 60f;
    public GameObject[] lightningReceivers;
    private LineRenderer[] lineRenderers;
    private float timeCount = 0;
    public float timedelay=0.1f;
	// Use this for initialization
	void Start () {
        if (lightningReceivers.Length < 1)
        {
            Debug.LogError("No receivers assigned to the Lightning Emitter.");
            // Destroy is deferred, so the initialisation below still runs and, with no receivers,
            // creates no lines.
            Destroy(this);
        }
        InitialiseLineRenderers();
	}
	
	// Update is called once per frame
	void Update () {
        if (timedelay > 0)
        {
            timedelay -=Time.deltaTime;
        }
        else
        {
            FightReport.Instance.shootBulletCount += 1; 
            // Destroy takes effect at the end of the frame, so this frame's redraw still runs.
            Destroy(gameObject);
        }
        timeCount += Time.deltaTime;
        // Redraws are throttled: at 60, a redraw needs about 0.0167 s of accumulated time.
        if (timeCount < 1 / lightningFrequency) { return; }
        timeCount = 0;
        int lrCount = 0;
        for (int i = 0; i < lightningReceivers.Length; i++)
        {
            // With 10 sections and a receiver 10 units away, each step is 1 unit; interior points
            // 1 to 8 sit 1 to 8 units out, and the last point is the receiver itself.
            Vector3 directionSegment = (lightningReceivers[i].transform.position - transform.position) / sectionsPerBranch;
            Vector3[] positionArray = new Vector3[sectionsPerBranch];
            //创建空点
            for (int j = 1; j < positionArray.Length - 1; j++)
            {
                positionArray[j] = transform.position + (directionSegment * j);
            }

            for (int j = 0; j < branchesPerReceiver; j++)
            {
                // Lines are stored flat: receiver i, branch j uses index i × branchesPerReceiver +
                // j, so lrCount advances even when a renderer is missing.
                if (lineRenderers[lrCount])
                {
                    lineRenderers[lrCount].SetPosition(0, transform.position);
                    lineRenderers[lrCount].SetPosition(positionArray.Length - 1, lightningReceivers[i].transform.position);
                    lineRenderers[lrCount].SetWidth(lightningWidth, lightningWidth);
                    for (int k = 1; k < sectionsPerBranch - 1; k++)
                    {
                        lineRenderers[lrCount].SetPosition(k, AddVectorJitter(positionArray[k], lightningBoltJitter));
                    }
                }
                lrCount++;
            }
        }
    }

    public Vector3 AddVectorJitter(Vector3 vector, float jitter)
    {
        // Each axis moves by a uniform value in [-jitter, jitter]; the range is symmetric, so
        // using left rather than right changes nothing.
        vector += Vector3.left * Random.Range(-jitter, jitter);
        vector += Vector3.up * Random.Range(-jitter, jitter);
        vector += Vector3.forward * Random.Range(-jitter, jitter);
        return vector;
    }

    public void InitialiseLineRenderers()
    {
        lineRenderers = this.gameObject.GetComponentsInChildren<LineRenderer>();
        if (lineRenderers != null) {
            for (int i = 0; i < lineRenderers.Length;i++ ) {
                // DestroyImmediate removes them now, so the lookup below finds only the new
                // holders.
                DestroyImmediate(lineRenderers[i].gameObject);
            }
            lineRenderers = null;
        }
        GameObject lineHolder;
            for (int i = 0; i < (branchesPerReceiver * lightningReceivers.Length); i++)
            {
                lineHolder = new GameObject();
                lineHolder.transform.parent = this.gameObject.transform;
                lineHolder.name = "Line Renderer " + (i + 1);
                lineHolder.AddComponent<LineRenderer>();
            }
        lineRenderers = this.gameObject.GetComponentsInChildren<LineRenderer>();
        for (int i = 0; i < lineRenderers.Length; i++)
        {
            lineRenderers[i].castShadows = false;
            lineRenderers[i].receiveShadows = false;
            lineRenderers[i].material = lightningMaterial;
            lineRenderers[i].SetVertexCount(sectionsPerBranch);
            lineRenderers[i].SetWidth(lightningWidth, lightningWidth);
        }
    }

    private void InitialiseLights()
    { }

    private void RandomiseLights()
    { }
}
