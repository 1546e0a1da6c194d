using UnityEngine;
using System.Collections.Generic;

public class Pooler : MonoBehaviour
{
    protected GameObject m_Original;

    //store all the free objects
    protected Stack<GameObject> m_FreeInstances = new Stack<GameObject>();

    public Pooler(GameObject original, int initialSize)
    {
        m_Original = original;
        m_FreeInstances = new Stack<GameObject>(initialSize);

        for (var i = 0; i < initialSize; i++)
        {
            var obj = Instantiate(original);
            obj.SetActive(false); //deactivate the pooled copy until it is requested

            m_FreeInstances.Push(obj);
        }
    }

    //Usually you will use the function without the two parameters
    public GameObject Get()
    {
        return Get(Vector3.zero, Quaternion.identity);
    }

    public GameObject Get(Vector3 pos, Quaternion quat)
    {
        // Pops a free copy if one is left; otherwise a fresh one is made, so the pool grows
        // instead of failing.
        GameObject obj = m_FreeInstances.Count > 0 ? m_FreeInstances.Pop() : Instantiate(m_Original);

        //because the object will be active when return and also need to set position and rotation
        obj.SetActive(true);
        obj.transform.position = pos;
        obj.transform.rotation = quat;

        return obj;
    }

    //free the object, add it back to the stack
    public void Free(GameObject obj)
    {
        // Detach from any parent so the waiting copy is not destroyed or moved along with it.
        obj.transform.SetParent(null);
        obj.SetActive(false);

        // Freeing one object twice pushes it twice, so two Get calls would hand it out.
        m_FreeInstances.Push(obj);
    }
}
