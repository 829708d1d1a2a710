/*
 * Base for range indicators that wait far off-screen until Mount parents them to an entity; while
 * mounted, each Update calls the subclass's MountUpdate. Dismount moves them under RangeManager
 * and parks them away again.
 */
using UnityEngine;
using UnityEngine.UI;
using Gameplay.Skills.Ranges;


public abstract class SpellRange : MonoBehaviour
{ 
    public bool mounted;
    protected Entity source;
    protected float range;

    protected abstract void MountUpdate();

    private void Awake()
    {
        // Awake parks at (1000, 1000, 1000), while Dismount parks at (0, 1000, 0).
        transform.position = Vector3.one * 1000;
    }

    /**
     * Attach the instance to entity
     */
    public virtual void Mount(Entity source, float range)
    {
        mounted = true;
        this.source = source;
        this.range = range;
        Debug.Log("set source", source);

        Transform self = transform;
        self.parent = source.transform;
        self.localPosition = Vector3.zero;
    }

    /**
     * Update the position
     */
    public virtual void Update()
    {
        if (mounted)
            MountUpdate();
    }

    /**
     * Remove entity attachment
     */
    public virtual void Dismount()
    {
        Transform self = transform;
        self.parent = RangeManager.Instance.transform;
        self.position = new Vector3(0, 1000, 0);
        mounted = false;
    }
}
