/*
 * Moves a boss piece across a board of tiles at random, one step at a time. SetStart finds the
 * tile at a given local position, places the boss there and sets its speed. After that, each frame
 * while the game is playing and no step is running, Update draws one of eight directions. If that
 * step stays inside the ±4.5 board edges and the previous direction does not bar it, Update starts
 * the BossMove coroutine toward the neighbouring point. MovingFlag links the two: it is raised
 * when a step starts and cleared when the coroutine arrives. Collisions with tagged item objects
 * trigger item effects through Item and remove the item.
 */
using UnityEngine;
using System.Collections;

public class Boss : MonoBehaviour
{
    TileController TC;
    GameController GC;
    Item IC;
    /// <summary>
    /// DP is the direction drawn this frame (0 right, 1 left, 2 back, 3 forward, 4 back-right, 5
    /// forward-left, 6 back-left, 7 forward-right); tempDP keeps the direction of the last step
    /// that actually started.
    /// </summary>
    int DP, tempDP;
    Vector3 NextPos;
    /// <summary>
    /// True from the start of a step until BossMove reaches NextPos; Update draws nothing new while
    /// it is set.
    /// </summary>
    bool MovingFlag;
    /// <summary>
    /// Raised by SetPoint's first run, so the corner snap there happens only once.
    /// </summary>
    bool _MovingFlag;

    public GameObject StartTile;

    public float Speed;

    void Awake()
    {
        if (GameObject.FindWithTag("Tiles") != null)
        {
            TC = GameObject.FindWithTag("Tiles").GetComponent<TileController>();
        }
        if (GameObject.Find("ItemController") != null)
        {
            IC = GameObject.Find("ItemController").GetComponent<Item>();
        }
        if (GameObject.FindWithTag("GameController") != null)
        {
            GC = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        }
    }

    /// <summary>
    /// Scans every non-null tile for one whose localPosition equals BPos exactly and stops at the
    /// first match; if none matches, position, StartTile and Speed stay as they were. TC must
    /// already be set by Awake.
    /// </summary>
    public void SetStart(Vector3 BPos, float BSpeed)//보스를 시작 타일에 위치시키기
    {
        for(int x = 0; x < TC.tiles.Length; x++)
        {
            for (int z = 0; z < TC.tiles[x].tile.Length; z++)
            {
                if ((TC.tiles[x].tile[z] != null)
                    && (TC.tiles[x].tile[z].transform.localPosition == BPos))
                {
                    StartTile = TC.tiles[x].tile[z];
                    transform.localPosition = StartTile.transform.localPosition;
                    StartTile.GetComponent<FlipTile>().TChangeBossTile();
                    Speed = BSpeed;
                    return;
                }
            }
        }
    }

    void Update()
    {
        if (GC.GS == GameState.GamePlaying)
        {
            if (!MovingFlag)
            {
                SetPoint();
                // Random.Range with ints excludes the upper bound, so DP is 0 to 7. If the drawn
                // step is barred, nothing starts and MovingFlag stays false, so another direction
                // is drawn next frame.
                DP = Random.Range(0, 8);
                switch (DP)
                {
                    case 0:
                        // Right is refused at the x = 4.5 edge and after any step with a leftward
                        // part (1, 5, 6), so the boss does not undo part of its last move; the
                        // other three straight moves follow the same rule for their opposite
                        // parts.
                        if ((transform.localPosition.x != 4.5) && (tempDP != 1) && (tempDP != 5) && (tempDP != 6))
                        {
                            NextPos = transform.localPosition + Vector3.right;
                            SetStartCoroutine();
                        }
                        break;
                    case 1:
                        if ((transform.localPosition.x != -4.5) && (tempDP != 0) && (tempDP != 7) && (tempDP != 4))
                        {
                            NextPos = transform.localPosition + Vector3.left;
                            SetStartCoroutine();
                        }
                        break;
                    case 2:
                        if ((transform.localPosition.z != -4.5) && (tempDP != 3) && (tempDP != 5) && (tempDP != 7))
                        {
                            NextPos = transform.localPosition + Vector3.back;
                            SetStartCoroutine();
                        }
                        break;
                    case 3:
                        if ((transform.localPosition.z != 4.5) && (tempDP != 2) && (tempDP != 4) && (tempDP != 6))
                        {
                            NextPos = transform.localPosition + Vector3.forward;
                            SetStartCoroutine();
                        }
                        break;
                    case 4:
                        // Diagonals need both edges clear, and only the exact opposite diagonal as
                        // the last step bars them; the position check refuses the diagonal step
                        // into a corner cell, e.g. from (3.5, y, -3.5) a back-right step to (4.5,
                        // y, -4.5).
                        if ((transform.localPosition.x != 4.5))
                        {
                            if ((transform.localPosition.z != -4.5) && (tempDP != 5))
                            {
                                if (transform.localPosition != new Vector3(3.5f, transform.localPosition.y, -3.5f))
                                {
                                    NextPos = transform.localPosition + Vector3.back + Vector3.right;
                                    SetStartCoroutine();
                                }
                            }
                        }
                        break;
                    case 5:
                        if ((transform.localPosition.x != -4.5))
                        {
                            if ((transform.localPosition.z != 4.5) && (tempDP != 4))
                            {
                                if (transform.localPosition != new Vector3(-3.5f, transform.localPosition.y, 3.5f))
                                {
                                    NextPos = transform.localPosition + Vector3.forward + Vector3.left;
                                    SetStartCoroutine();
                                }
                            }
                        }
                        break;
                    case 6:
                        if ((transform.localPosition.z != -4.5))
                        {
                            if ((transform.localPosition.x != -4.5) && (tempDP != 7))
                            {
                                if (transform.localPosition != new Vector3(-3.5f, transform.localPosition.y, -3.5f))
                                {
                                    NextPos = transform.localPosition + Vector3.back + Vector3.left;
                                    SetStartCoroutine();
                                }
                            }
                        }
                        break;
                    case 7:
                        if ((transform.localPosition.z != 4.5))
                        {
                            if ((transform.localPosition.x != 4.5) && (tempDP != 6))
                            {
                                if (transform.localPosition != new Vector3(3.5f, transform.localPosition.y, 3.5f))
                                {
                                    NextPos = transform.localPosition + Vector3.forward + Vector3.right;
                                    SetStartCoroutine();
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }
    }

    void SetStartCoroutine()
    {
        // MovingFlag goes up before the coroutine starts so the next Update does not start a
        // second step, and tempDP records the direction whose opposite is barred next time.
        MovingFlag = true;
        tempDP = DP;
        StartCoroutine("BossMove");
    }

    void SetPoint()
    {
        // Runs once: a boss standing exactly on a board corner (±5, 0, ±5) is pulled half a unit
        // in on both axes, e.g. (5, 0, -5) - (0.5, 0, -0.5) = (4.5, 0, -4.5), putting it on the
        // ±4.5 grid that the edge checks in Update test.
        if(!_MovingFlag)
        {
            if (transform.localPosition == new Vector3(5, 0, 5))
            {
                transform.localPosition = transform.localPosition - new Vector3(0.5f, 0, 0.5f);
            }
            else if (transform.localPosition == new Vector3(5, 0, -5))
            {
                transform.localPosition = transform.localPosition - new Vector3(0.5f, 0, -0.5f);
            }
            else if (transform.localPosition == new Vector3(-5, 0, 5))
            {
                transform.localPosition = transform.localPosition - new Vector3(-0.5f, 0, 0.5f);
            }
            else if (transform.localPosition == new Vector3(-5, 0, -5))
            {
                transform.localPosition = transform.localPosition - new Vector3(-0.5f, 0, -0.5f);
            }
            _MovingFlag = true;
        }
    }

    /// <summary>
    /// Only stores the tile; the boss moves onto it only when SetMapRotationItem is called. A null
    /// argument keeps the old tile.
    /// </summary>
    public void SetBossPosition(GameObject LastTile)//마지막 위치 받아서 Boss위치 수정
    {
        if (LastTile != null)
        {
            StartTile = LastTile;
        }
    }

    public GameObject GetBossPosition()
    {
        return StartTile;
    }
    
    public void SetSpeedUPItem(float UP)
    {
        Speed += UP;
    }

    public void SetMapRotationItem()
    {
        // Snaps the boss onto StartTile, the tile last given by SetStart or SetBossPosition,
        // discarding any position reached by steps since then.
        transform.localPosition = StartTile.transform.localPosition;
    }

    IEnumerator BossMove()
    {
        // MoveTowards does not overshoot and returns NextPos exactly once the target is within one
        // step, so the equality test ends the loop; at Speed 2 and about 0.02 s per step a
        // one-unit move takes about 25 steps.
        while(transform.localPosition != NextPos)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, NextPos, Speed * Time.deltaTime);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        // Clearing the flag lets Update draw the next step.
        MovingFlag = false;
    }

    void OnCollisionEnter(Collision other)
    {
        // Objects with three of the tags fire their effect through Item before being destroyed;
        // the other four tags are only removed, so the boss uses them up with no effect.
        rigidbody.WakeUp();
        if (other.gameObject.tag == "SpeedUPItem")
        {
            IC.SetSpeedUP(gameObject);
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "MapRotationItem")
        {
            IC.GameMapRotation();
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "TileMixItem")
        {
            IC.GameTileMix();
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "BananaItem")
        {
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "SlowItem")
        {
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "SpeedDownItem")
        {
            Destroy(other.gameObject);
        }
        if (other.gameObject.tag == "Hide")
        {
            Destroy(other.gameObject);
        }
    }
}
