using UnityEngine;
using System.Collections.Generic;

public class FireTrap : MonoBehaviour
{
    private GameController GC;
    private string TagName;

    public GameObject Effect;

    void Start()
    {
        GC = StaticGameInfor.GC;
    }

    private void DeleteOBJ(GameObject other)
    {
        Destroy(other);
        // The enemy is removed from its StaticGameInfor list before it is destroyed, so other
        // scripts that loop over those lists do not find it again, and only an enemy still in
        // its list gets here, so each is counted once.
        GC.DeleteOBJCount(1);
    }

    private void EnemyDestroy(GameObject other, string TagName)
    {
        Effect.SetActive(true);
        switch (TagName)
        {
            case "Tachi":
                if (StaticGameInfor.Tachi.Remove(other))
                    DeleteOBJ(other);
                break;
            case "Mongchi":
                if (StaticGameInfor.Mongchi.Remove(other))
                    DeleteOBJ(other);
                break;
            case "Pooling":
                if (StaticGameInfor.Pooling.Remove(other))
                    DeleteOBJ(other);
                break;
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Keeps the rigidbody awake so OnTriggerStay keeps firing while an enemy stands still on
        // the trap.
        rigidbody.WakeUp();
        TagName = other.gameObject.tag;

        // 적 오브젝트에 데미지
        if (GC != null && GC.GetGamePlaying())
        {
            if (TagName.Equals("Tachi"))
            {
                EnemyDestroy(other.gameObject, TagName);
            }

            if (TagName.Equals("Mongchi"))
            {
                EnemyDestroy(other.gameObject, TagName);
            }

            if (TagName.Equals("Pooling"))
            {
                EnemyDestroy(other.gameObject, TagName);
            }
        }
    }
}
