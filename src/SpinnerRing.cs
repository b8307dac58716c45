/*
 * One ring of a two-ring spinner, turned by a Rigidbody around its Z axis. An Initialize overload
 * labels the slots and starts a weak idle torque. Spin adds a random impulse, and callers poll
 * IsSpinning. GetPrizeIndex and Stabilize turn the final angle into a slot index and a snapped
 * angle. ValidForTickAudio reports sector changes, and SetDim switches the dim overlays according
 * to this ring's type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpinnerRing : MonoBehaviour
{
    /// <summary>
    /// Top or Bottom; SetDim uses it to decide whether a ring-specific dim value applies to this
    /// ring.
    /// </summary>
    public Type m_type;
    public enum Type
    {
        Top,
        Bottom
    }

    private Rigidbody m_rb;
    public Spinner.State m_afterState;
    public Vector2 m_forceMinMax;
    public float m_idleForce;

    public SpinnerSlot[] m_slots;

    public GameObject m_dimFull;
    public GameObject m_dimHole;

    private Coroutine m_idleRoutine;
    private int m_lastIndex;

    private void Initialize()
    {
        m_rb = GetComponent<Rigidbody>();
        // Raised far above the Rigidbody's default cap so the spin impulse is not clamped.
        m_rb.maxAngularVelocity = 10000f;

        Idle();
    }

    public void Initialize(int[] multipliers)
    {
        Initialize();

        // The array needs at least one entry per slot. Example: an entry of 3 labels its slot 3X.
        for (int i = 0; i < m_slots.Length; i++)
        {
            m_slots[i].Initialize(multipliers[i].ToString()+ "X");
        }
    }

    public void Initialize(Spinner.Prize[] prizes)
    {
        Initialize();

        for (int i = 0; i < m_slots.Length; i++)
        {
            m_slots[i].Initialize(Spinner.FormatNumber(prizes[i].CoinPrize));
        }
    }

    public void RandomizeRotation()
    {
        StartCoroutine(RandomizeRotationDelay());
    }

    IEnumerator RandomizeRotationDelay()
    {
        yield return new WaitForSeconds(0.1f);

        Vector3 euler = transform.eulerAngles;
        // Only Z is randomized; X and Y keep their current angles.
        transform.rotation = Quaternion.Euler(euler.x, euler.y, UnityEngine.Random.Range(0f, 360f));

    }

    public void Idle()
    {
        // Stopping first cancels any earlier idle routine and zeroes the spin, so only one idle
        // loop pushes the ring.
        Stop();
        m_idleRoutine = StartCoroutine(IdleRoutine());
    }

    IEnumerator IdleRoutine()
    {
        while (true)
        {
            // This runs once a physics step and scales by the fixed step, so the idle pull does
            // not depend on the frame rate.
            m_rb.AddTorque(Vector3.forward * m_idleForce * Time.fixedDeltaTime, ForceMode.Acceleration);
            yield return new WaitForFixedUpdate();
        }
    }

    public void Spin()
    {
        // The impulse is drawn between the x and y of m_forceMinMax, so spin strength varies from
        // spin to spin.
        float force = UnityEngine.Random.Range(m_forceMinMax.x, m_forceMinMax.y);
        m_rb.AddTorque(Vector3.forward * force, ForceMode.Impulse);
    }

    public void Stop()
    {
        if (m_idleRoutine != null)
        {
            StopCoroutine(m_idleRoutine);
        }

        m_rb.angularVelocity *= 0f;
    }

    public bool IsSpinning()
    {
        // Below 0.03 radians per second the ring counts as stopped, even before physics brings it
        // fully to rest.
        return m_rb.angularVelocity.magnitude > 0.03f;
    }

    public int GetPrizeIndex()
    {
        // Shifting by half of a 45-degree slot centres each slot on its index. Example: at z =
        // 100, 122.5 / 45 = 2.72, which rounds up to 3. Results run from 0 through 8.
        float eulerZ = transform.eulerAngles.z + 22.5f;
        eulerZ %= 360f;

        return Mathf.CeilToInt(eulerZ / 45f);
    }

    public bool ValidForTickAudio()
    {
        // Uses the same half-slot shift, rounded down and wrapped to 0 through 7. It returns true
        // once each time the ring enters a new sector; for example, z = 30 gives sector 1.
        int index = Mathf.FloorToInt((transform.eulerAngles.z + 22.5f) / 45f) % 8;
        if (index != m_lastIndex)
        {
            m_lastIndex = index;
            return true;
        }
        return false;
    }

    public void Stabilize()
    {
        // Snaps to the slot's angle, so index 3 gives 90 degrees. Index 0 gives -45, which C#'s %
        // keeps negative and Quaternion.Euler treats like 315.
        float eulerZ = GetPrizeIndex() * 45f - 45f;
        eulerZ %= 360f;

        StartCoroutine(RotateTo(eulerZ));      
    }

    IEnumerator RotateTo(float targetRot)
    {
        float rotateTime = 1f;
        float timer = 0f;

        while (timer <= 1f)
        {
            Vector3 euler = transform.eulerAngles;
            Quaternion targetQt = Quaternion.Euler(euler.x, euler.y, targetRot);
            // Each frame lerps from the current rotation with a growing factor, so the motion
            // eases toward the target over about rotateTime seconds.
            transform.rotation = Quaternion.Lerp(transform.rotation, targetQt, timer);
            timer += Time.deltaTime / rotateTime;

            yield return null;
        }
    }

    public void SetDim(Spinner.Dim dim)
    {
        // All_ values set the same overlay on both rings. Top_ and Bottom_ values set it only on
        // the ring whose m_type matches, and clear both overlays on the other ring.
        switch (dim)
        {
            case Spinner.Dim.None:
                m_dimHole.SetActive(false);
                m_dimFull.SetActive(false);
                break;

            case Spinner.Dim.All_Full:
                m_dimHole.SetActive(false);
                m_dimFull.SetActive(true);
                break;

            case Spinner.Dim.All_Holes:
                m_dimHole.SetActive(true);
                m_dimFull.SetActive(false);
                break;

            case Spinner.Dim.Bottom_Full:
                if (m_type == Type.Bottom)
                {
                    m_dimHole.SetActive(false);
                    m_dimFull.SetActive(true);
                }
                else
                {
                    m_dimHole.SetActive(false);
                    m_dimFull.SetActive(false);
                }
                break;

            case Spinner.Dim.Bottom_Hole:
                if (m_type == Type.Bottom)
                {
                    m_dimHole.SetActive(true);
                    m_dimFull.SetActive(false);
                }
                else
                {
                    m_dimHole.SetActive(false);
                    m_dimFull.SetActive(false);
                }
                break;

            case Spinner.Dim.Top_Full:
                if (m_type == Type.Top)
                {
                    m_dimHole.SetActive(false);
                    m_dimFull.SetActive(true);
                }
                else
                {
                    m_dimHole.SetActive(false);
                    m_dimFull.SetActive(false);
                }
                break;

            case Spinner.Dim.Top_Hole:
                if (m_type == Type.Top)
                {
                    m_dimHole.SetActive(true);
                    m_dimFull.SetActive(false);
                }
                else
                {
                    m_dimHole.SetActive(false);
                    m_dimFull.SetActive(false);
                }
                break;
        }
    }
}
