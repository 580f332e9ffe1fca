/*
 * Ship vehicle built on Transport. Entering or leaving as driver turns the ShipController on or
 * off. In multiplayer, only the owning client simulates the rigidbody, and other clients keep it
 * kinematic. Explode removes the whole ship object.
 */
using UnityEngine;

public class ShipFunction : Transport,IExplodable{

	private ShipController s_ShipController;
    public GameObject Audio;
    private Rigidbody m_rigidibody;
    /// <summary>
    /// Runs base setup first, then caches the controller and rigidbody that later calls use.
    /// </summary>
    protected override void Awake(){
	 base.Awake();
		s_ShipController=GetComponent<ShipController>();
        m_rigidibody = GetComponent<Rigidbody>();
	}
	public override void SitDownOrQuitInCar(bool active,bool driver,GameObject owner){
		base.SitDownOrQuitInCar(active,driver,owner);
		// Passengers do not touch the controller. Only the driver's entry or exit does.
		if(driver){
			s_ShipController.enabled=active;
		}
		 
	}
    private void Update()
    {
        // Checked every frame, so a change of ownership switches physics on the next Update.
        if (!Manager.Instance.single)
        {
            if (photonView.isMine)
            {
                m_rigidibody.isKinematic = false;
            }
            else
            {
                m_rigidibody.isKinematic = true;
            }
        }
    }
    public void Explode()
    {
        Destroy(gameObject);
    }
}
