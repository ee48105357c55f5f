using UnityEngine;
using UnityEngine.UI;

public class DeactivatePlayMode : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        // Start runs once, so reactivating the object later won't hide it again.
        this.gameObject.SetActive(false);
    }

}
