/*
 * 2D platformer movement. Each Update reads input first, which may also fire a jump, then sets
 * horizontal velocity, then refreshes the ground and jump flags, then adds extra fall speed. The
 * jump count refills only when the floor check hits while no jump is rising. Horizontal control
 * stops while the DashPlayer component reports a dash.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]

public class PlayerMove : MonoBehaviour
{
    public float FuerzaDeSalto;
    public float Velocidad;
    public Rigidbody2D rb_;

    /// <summary>
    /// Radius of the floor overlap circle around floorDecector.
    /// </summary>
    [SerializeField] private float RadioDeDeteccion = 0.15f;
    [SerializeField] public int SaltosMaximos = 1;
    public Animator myAnimator_;
    public GameObject attackPoint_;

    private bool IsDashing;
    private bool CanMove;
    private bool CanFlip;

    /// <summary>
    /// Scratch vector reused for every velocity write.
    /// </summary>
    private Vector2 VelocidadAuxiliar;
    private Vector2 FuerzaDeSaltoAuxiliar;
    /// <summary>
    /// Set by CheckGround from the overlap test on DetectorDeCapas layers.
    /// </summary>
    [SerializeField] private bool EstaEnSuelo;
    /// <summary>
    /// Set by Jump and cleared once vertical speed is no longer positive.
    /// </summary>
    [SerializeField] private bool EstaSaltando;
    [SerializeField] private bool PuedeSaltar;
    

     public Transform floorDecector;

    private float xAxis_;
    /// <summary>
    /// Jumps left before landing; with SaltosMaximos 2 the player can jump once more in the air.
    /// </summary>
    [SerializeField]private int Saltos;
    public LayerMask DetectorDeCapas;
    void Start(){
        CanMove = true;
        rb_ = GetComponent<Rigidbody2D>();
        myAnimator_ = GetComponent<Animator>();
    }
    void Update(){        
        MoveCommands();
        TypesOfMovement();
        CheckGround();            
            // While falling, 0.2 is taken off vertical speed every frame, so a faster frame rate
            // makes the fall faster.
            if (rb_.velocity.y < 0){
            myAnimator_.SetBool("jump", false);
            VelocidadAuxiliar.Set(Velocidad * xAxis_,(rb_.velocity.y - 0.2f));
            rb_.velocity = VelocidadAuxiliar;
        }
    }

    private void TypesOfMovement(){
        // The DashPlayer component has to be on the same object; any nonzero isDashing skips all
        // of this.
        if(CanMove && (this.GetComponent<DashPlayer>().isDashing == 0)){
            if(EstaEnSuelo && !EstaSaltando){
                // Standing on ground without a jump, vertical speed is forced to 0.
                VelocidadAuxiliar.Set((Velocidad * xAxis_),0);
                rb_.velocity = VelocidadAuxiliar;
            }
            else if(!EstaEnSuelo) {
                // In the air, the current vertical speed is kept so the jump arc and gravity carry
                // on.
                VelocidadAuxiliar.Set((Velocidad * xAxis_),rb_.velocity.y);
                rb_.velocity = VelocidadAuxiliar;
            }
            if(EstaEnSuelo){
                myAnimator_.SetBool("finSalto", true);
            }
        }
    }
    
    private void CheckGround(){
        EstaEnSuelo =   Physics2D.OverlapCircle(floorDecector.position, RadioDeDeteccion, DetectorDeCapas);
        // A jump counts as over as soon as vertical speed is zero or falling, even before landing.
        if(rb_.velocity.y <= 0){
            EstaSaltando = false;
        }
        if(EstaEnSuelo && !EstaSaltando){
            PuedeSaltar = true;
            // Refilled only on ground after the rising phase, so jumps spent mid-air are not given
            // back early.
            Saltos = SaltosMaximos;
        }
    }

    public void MoveCommands(){
        // The raw axis gives -1, 0 or 1 with no smoothing.
        xAxis_ = Input.GetAxisRaw("Horizontal"); //replaced GettAxis for GetAxisRaw to improve movement tween

        if(xAxis_ != 0){
            // Puts the attack point 0.3 units to the side the player is moving; with no input it
            // stays where it was.
            attackPoint_.transform.localPosition = new Vector3(xAxis_ * 0.3f, 0,0 );
        }

        if(xAxis_ < 0){
            GetComponent<SpriteRenderer>().flipX = true; //gira el personaje a la izquierda
            myAnimator_.SetTrigger("move");
            myAnimator_.SetFloat("speed", Mathf.Abs(xAxis_));
        }

        if(xAxis_ > 0){
            GetComponent<SpriteRenderer>().flipX = false; //gira el personaje a la derecha
            myAnimator_.SetTrigger("move");
            myAnimator_.SetFloat("speed", Mathf.Abs(xAxis_));
        }

        if(xAxis_ == 0){
            myAnimator_.ResetTrigger("move");
            myAnimator_.SetFloat("speed", Mathf.Abs(xAxis_));
        }
        
        // The animator flags and sound fire on every press, whether or not Jump applies force.
        if(Input.GetButtonDown("Jump")){  //Same than GetKeyDown
            myAnimator_.SetBool("jump", true);
            myAnimator_.SetBool("finSalto", false);
            myAnimator_.SetFloat("speed", Mathf.Abs(xAxis_));
            Jump();
            Sounds.PlaySounds("SALTO");
        }
    }
    private void Jump(){
        if( PuedeSaltar && Saltos > 0){
            EstaSaltando = true;
            Saltos--;
            // Speed is zeroed before the impulse so each jump reaches the same height, whatever
            // the fall speed was.
            VelocidadAuxiliar.Set(0,0);
            rb_.velocity = VelocidadAuxiliar;
            FuerzaDeSaltoAuxiliar.Set(0,FuerzaDeSalto);
            rb_.AddForce(FuerzaDeSaltoAuxiliar, ForceMode2D.Impulse);
        }
        // With the last jump used, PuedeSaltar stays false until CheckGround refills it.
        if(Saltos <= 0){
            PuedeSaltar = false;
        }
    }
}
