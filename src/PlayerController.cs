/*
 * Drives the player from two input sources: keyboard keys polled in Update (A and D to run, W to
 * jump) and the static PlayerInput events raised by on-screen buttons, which are subscribed only
 * while enabled. Each path first checks enabledControl, which other scripts clear to freeze the
 * player. Update also raycasts down to set grounded, which jump requires and which the animator
 * mirrors. Running sets the horizontal velocity directly, while jumping zeroes the vertical
 * velocity and then adds an upward force.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    Animator anim;
    SpriteRenderer sr;
    Rigidbody2D rb;
    bool grounded;
    public float checkGroundlength;
    int mask;
    SceneController sc;
    public float movespeed = 5f;
    public float jumpforce = 10f;
    private bool canJump = true;
    /// <summary>
    /// When this is false, input handlers and Update return at once, so the ground check also stops
    /// updating.
    /// </summary>
    public bool enabledControl = true;

    void OnEnable()
    {
        PlayerInput.onButtonDownHandle += onButtonDown;
        PlayerInput.onButtonUpHandle += onButtonUp;
        PlayerInput.onButtonHandle += onButton;
    }

    void OnDisable()
    {
        // Removing by method name works because delegate equality compares target and method.
        PlayerInput.onButtonDownHandle -= onButtonDown;
        PlayerInput.onButtonUpHandle -= onButtonUp;
        PlayerInput.onButtonHandle -= onButton;
    }

    void onButtonDown(PlayerInput.InputType it)
    {
        if (enabledControl == false)
            return;
        switch (it)
        {
            case PlayerInput.InputType.left: moveLeft(); break;
            case PlayerInput.InputType.right: moveRight(); break;
            case PlayerInput.InputType.jump: jump(); break;
        }
    }

    void onButtonUp(PlayerInput.InputType it)
    {
        if (enabledControl == false)
            return;
        switch (it)
        {
            case PlayerInput.InputType.left: stop(); break;
            case PlayerInput.InputType.right: stop(); break;
            case PlayerInput.InputType.jump: break;
        }
    }

    /// <summary>
    /// Raised every frame while an on-screen button is held, which reapplies the run velocity each
    /// frame.
    /// </summary>
    void onButton(PlayerInput.InputType it)
    {
        if (enabledControl == false)
            return;
        switch (it)
        {
            case PlayerInput.InputType.left: moveLeft(); break;
            case PlayerInput.InputType.right: moveRight(); break;
            case PlayerInput.InputType.jump: break;
        }
    }

    void Start()
    {
        anim = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        mask = LayerMask.GetMask("Ground");
        // If no object has the Scenemanager tag, the lookup throws and sc stays null, so jumps
        // play no sound.
        try { sc = GameObject.FindGameObjectWithTag("Scenemanager").GetComponent<SceneController>(); }
        catch { sc = null; }
    }
	

    void Update()
    {

        if (enabledControl == false)
            return;
        if (Input.GetKey(KeyCode.A))
        {
             moveLeft();
        }
        else if (Input.GetKey(KeyCode.D))
        {
            moveRight();
        }
        else
        {
            // With neither key held, this zeroes the horizontal velocity every frame.
            stop();
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            jump();
        }

        // A hit counts as ground only if it is on the Ground layer and also tagged Ground.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector3.down, checkGroundlength, mask);
        if (hit.collider == null)
        {
            setGrounded(false);
        }
        else if(hit.collider.gameObject.tag=="Ground")
        {
            setGrounded(true);
        }
        else
        {
            setGrounded(false);
        }
       
    }

    public void setGrounded(bool _grounded)
    {
        grounded = _grounded;
        anim.SetBool("Grounded", _grounded);
    }

    public void jump()
    {
        if (grounded == false)
            return;
        if (sc != null)
        {
            sc.playJumpSound();
        }
        Vector2 v = rb.velocity; //消除y軸方向速度，保证跳跃的高度一致性
        v.y = 0;
        rb.velocity = v;
        // AddForce uses the default force mode here, so the jump speed depends on the body's mass
        // and the physics timestep.
        rb.AddForce(new Vector2(0, jumpforce));
        anim.SetTrigger("Jump");
    }

    public void moveLeft()
    {
        Vector2 v = rb.velocity;

        // Only x is overwritten, so movement is instantly at movespeed, while y is kept so falls
        // and jumps continue.
        v.x = -movespeed;
        rb.velocity = v;
        anim.SetBool("Run", true);
        sr.flipX = true;
    }

    public void moveRight()
    {
        Vector2 v = rb.velocity;

        v.x = movespeed;
        rb.velocity = v;
        anim.SetBool("Run", true);
        sr.flipX = false;
    }

    public void stop()
    {
        Vector2 v = rb.velocity;

        v.x = 0;
        rb.velocity = v;
        anim.SetBool("Run", false);

    }    
}
