using UnityEngine;

public class SquareManager : MonoBehaviour
{
    public GameObject gem;

    public void spawnGem()
    {
        // Anywhere on the block, so the block's position and scale must be set first.
        Vector3 size = transform.localScale;
        Vector3 offset = new Vector3(Random.Range(-size.x, size.x) / 2, Random.Range(-size.y, size.y) / 2, 0);
        GameObject newGem = Instantiate(gem, transform.position + offset, Quaternion.identity);
        newGem.transform.parent = transform;
    }

    public void resetSquare()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
