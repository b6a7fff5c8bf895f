/*
 * Splits this object's mesh in two one second after Start and gives each piece colliders. Awake
 * records the mesh size that Cor_Cut uses for placement. Cor_Cut cuts along the vertical plane
 * through the object's position, destroys the listed objects and moves each piece to this object's
 * parent. It then gives each piece an Enemy-layer wall and a Ground-layer top, and only the first
 * piece gets a Rigidbody2D.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutBuilding : MonoBehaviour
{
    public GameObject[] objectsToDestroy;
    private float width;
    private float height;
    public GameObject[] pieces;

    void Awake()
    {
        //set dimenstions
        //ponemos medida a los objetos
        MeshFilter mf = GetComponent<MeshFilter>();
        // Mesh bounds are in local space, so transform scale is not included.
        width = mf.mesh.bounds.size.x;
        height = mf.mesh.bounds.size.y;
    }

    // Use this for initialization
    void Start()
    {
        //invocamos el corte
        Invoke("Cut", 1f);
    }

    void Cut()
    {
        StartCoroutine(Cor_Cut());
    }


    //rampa
    IEnumerator Cor_Cut()
    {
        pieces = MeshCut.Cut(gameObject, transform.position, Vector3.right);

        foreach (var item in objectsToDestroy)
        {
            Destroy(item);
        }
        int i = 0;
        foreach (var item in pieces)
        {
            item.transform.SetParent(transform.parent);

            GameObject emptyGO = new GameObject();
            
            // The wall sits half a unit right of each half's left edge, at mid height. With a
            // width of 4, the walls are at x -1.5 and +0.5 from the centre.
            emptyGO.transform.position = transform.position + Vector3.up * (height / 2) + Vector3.left * (width / 2) + Vector3.right * 0.5f + Vector3.right * (width / 2) * i;
            emptyGO.transform.SetParent(item.transform);
            BoxCollider2D bc2d = emptyGO.AddComponent<BoxCollider2D>();
            bc2d.size = new Vector2(0.5f, height - 1);
            emptyGO.layer = LayerMask.NameToLayer("Enemy");



            GameObject emptyGO2 = new GameObject();
            // Each top strip spans one half, centred at -width/4 or +width/4 and half a unit below
            // the top edge.
            emptyGO2.transform.position = transform.position + Vector3.left * (width / 4) + Vector3.right * (i * width / 2) + Vector3.up * height + Vector3.down * 0.5f;

            BoxCollider2D bc2d2 = emptyGO2.AddComponent<BoxCollider2D>();
            bc2d2.size = new Vector2(width / 2, 1);

            emptyGO2.transform.SetParent(item.transform);
            emptyGO2.layer = LayerMask.NameToLayer("Ground");




            

            i++;
        }
        // Only the first piece is given physics, so the second stays fixed.
        pieces[0].AddComponent<Rigidbody2D>();
        yield return null;
    }
}
