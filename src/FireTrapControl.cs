using UnityEngine;

public class FireTrapControl : MonoBehaviour
{
	private ParticleEmitter[] pes;
	private CapsuleCollider cc;
	
	//Questo script è un derivato del FireTrapClose.cs, modificato per azionare la trap senza collisione con il player.
	
	//ALL'INTERNO DEL PARENT METTERE IL SEGUENTE SCRIPT

	public bool fireTimeActive = false; 
	
	//Settare qui i tempi di attivo e disattivo fuoco e il tempo attesa all'inizio
	public float onTime;
	public float offTime;
	/// <summary>
	/// Trap cycles start together only if every trap uses the same wait time.
	/// </summary>
	public float waitTime; //QUESTO TIME DEVE ESSERE UGUALE PER TUTTE LE TRAP, SENNO SI SPAMBACANO. . . ,


	bool firstFire = true;
	
	// TIME CONTROL
	float startTimeControl;
	float waitTimeControl;
	
	void Start () 
	{
		pes = GetComponentsInChildren<ParticleEmitter>();
		
		cc = GetComponentInChildren<CapsuleCollider>();
		
		startTimeControl = 0;
		
		waitTimeControl = Time.time;
		
		SetFlame(false);
		
		// The collider is off until the first flame, so the trap does no harm during the wait.
		cc.enabled = false;

		
	}

	void FixedUpdate () 
	{
		if(fireTimeActive)
		{
			
			// Time.time is measured from Start, so the wait counts from when the trap was created.
			if(Time.time - waitTimeControl >= waitTime )
			{
				FlameControl();
			}
		}
		else if(!fireTimeActive)
		{
			SetFlame(false);
			cc.enabled = false;
		}
	}
	
	void SetFlame(bool val)
	{
		for(int i=0; i<pes.Length; i++)
		{	
			pes[i].emit = val;
		}	
	}
	
	bool FlameIsOn()
	{
		// Every emitter is set at once, so the first one stands for all.
		return pes[0].emit;
	}
	
	void FlameControl()
	{
		startTimeControl += Time.fixedDeltaTime;
		
		if(firstFire)
		{
			SetFlame(true);
			
			cc.enabled = true;
			
			firstFire = false;
		}
		
		if(FlameIsOn())
		{	
			
			if(startTimeControl >= onTime)
			{
				SetFlame(false);
				
				startTimeControl = 0;
			}			
		}
		else
		{
			// The collider stays on for half a second after the flame stops; with offTime at or
			// below 0.5 it is turned off straight away.
			if(startTimeControl >= 0.5f || offTime <= 0.5f) // IL SECONDO ARGOMENTO DELLA PESA SERVE PER QUANDO UN FANG SONO TROPPO VICINI CHE NON DA IL TEMPO ALLA COLLIDER DI ANDARE OFF
			{
				if(cc.enabled)
				{
					cc.enabled = false;					
				}
			}
			
			// When the off time runs out the flame and collider turn on together and the timer
			// resets.
			if(startTimeControl >= offTime)
			{
				SetFlame(true);
				
				cc.enabled = true;
				
				startTimeControl = 0;
			}			
		}	
		

		
		
	}
	

}
