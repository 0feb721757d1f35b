using UnityEngine;

/// <summary>
/// Управление движением игрока.
/// </summary>
public class MoveController : Photon.MonoBehaviour
{
    /// <summary>
    /// Контроллер игрока этого клиента.
    /// </summary>
    public static MoveController Mine { get; private set; }

    public float walkSpeed = 2f;
    public float runSpeed = 4f;

    /// <summary>
    /// Может ли игрок бегать.
    /// </summary>
    public bool CanRun = true;

    private float slow = 1f;
    private float slowEnd;

    private FootprintController footprints;

    private void Awake()
    {
        if (photonView.isMine)
            Mine = this;
    }

    private void Start()
    {
        footprints = GetComponent<FootprintController>();
    }

    private void OnDestroy()
    {
        if (Mine == this)
            Mine = null;
    }

    /// <summary>
    /// Замедлить: скорость умножается на factor на time секунд.
    /// </summary>
    public void Slow(float factor, float time)
    {
        slow = factor;
        slowEnd = Time.time + time;
    }

    private void Update()
    {
        if (!photonView.isMine)
            return;

        Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
        bool running = CanRun && Input.GetButton("Fire3") && direction != Vector3.zero;
        float speed = (running ? runSpeed : walkSpeed) * (Time.time < slowEnd ? slow : 1f);
        transform.position += direction * speed * Time.deltaTime;

        // A running survivor leaves footprints.
        if (footprints != null)
            footprints.IsActivate = running;
    }
}
