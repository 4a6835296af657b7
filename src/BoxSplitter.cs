/*
 * Replaces a box with a grid of small cubes that fly apart. Explode builds the cubes as children
 * and hides the original renderers, then Update moves every cube in the shared list until one
 * falls far enough to destroy the whole object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxSplitter : MonoBehaviour {
    public Material material;
    public int pieces = 3;
    private BoxCollider m_BoxCollider;
    private Renderer[] m_Renderer;
    private float step = 0.1f;
    private List<ExplosionObject> objects = new List<ExplosionObject>();

    private class ExplosionObject {
        public Transform t;
        public float speed = 0;
    }

    public void Explode() {
        m_BoxCollider = GetComponent<BoxCollider>();
        m_Renderer = GetComponentsInChildren<Renderer>();
        // The cube edge is the larger horizontal collider size divided by pieces. For example,
        // size x 2, z 1 and pieces 3 give s = 2/3 and centres -2/3, 0 and 2/3 on each axis, so 27
        // cubes.
        float s = Mathf.Max(m_BoxCollider.size.x, m_BoxCollider.size.z) / pieces;
        for (float x = -s * pieces / 2 + s / 2; x < s * pieces / 2; x += s)
            for (float y = -s * pieces / 2 + s / 2; y < s * pieces / 2; y += s)            
                for (float z = -s * pieces / 2 + s / 2; z < s * pieces / 2; z += s) {
                    GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    Destroy(cube.GetComponent<BoxCollider>());
                    cube.transform.SetParent(transform);
                    cube.transform.localPosition = new Vector3(x, y, z);
                    cube.transform.localEulerAngles = Vector3.zero;
                    cube.transform.localScale = Vector3.one * s;
                    cube.GetComponent<Renderer>().material = material;
                    ExplosionObject expl = new ExplosionObject();
                    expl.t = cube.transform;
                    expl.speed = Random.Range(0.01f, 0.03f);
                    objects.Add(expl);
                }
        foreach (Renderer r in m_Renderer)
            r.enabled = false;
    }

    private void Update() {
        if (objects.Count > 0) {
            Vector3 vect = Vector3.zero;
            foreach (ExplosionObject o in objects) {
                // Multiplying local x and z by 1 plus speed pushes each cube outward, faster the
                // farther it is from the centre.
                vect = o.t.localPosition * (1 + o.speed);
                o.t.localPosition = new Vector3(vect.x, o.t.localPosition.y + step, vect.z);
                // step shrinks once per cube per frame, so the upward push turns into a fall.
                step -= 0.0002f;
                // Once any cube drops below world y -5, the whole splitter is destroyed.
                if (o.t.position.y < -5)
                    Destroy(gameObject);
            }
        }   
    }
}
