/*
 * Base class for input sources. Subclasses write the protected p_ fields, and CarScript reads them
 * through the read-only properties of the same names. CarScript fetches the component by this base
 * type, so any subclass on the car, such as AIManager, drives it.
 */
using UnityEngine;

public class InputManager : MonoBehaviour 
{
	protected float p_horizontalAxis;

	/// <summary>
	/// CarScript negates this axis when it sets the target speed, so negative values drive faster.
	/// </summary>
	protected float p_gasAxis;
     
    protected bool p_useBoost;

    protected bool p_pressBoost;

    protected bool p_releaseBoost;

    protected bool p_gas;

    protected bool p_noGas;

    protected bool p_leftQuickBoost;
    protected bool p_rightQuickBoost;

    protected bool p_getKit;
		
	protected virtual void Start () {}
	
	/// <summary>
	/// Empty here; AIManager overrides it and calls it through base.Update.
	/// </summary>
	protected virtual void Update () {}
    
    public float horizontalAxis
    {
        get
        {
            return p_horizontalAxis;
        }
    }


    public float gasAxis
    {
        get
        {
            return p_gasAxis;
        }
    }
    
    public bool useBoost
    {

       get
       {
             return p_useBoost;
       }
    }

    public bool pressBoost
    {

        get
        {
            return p_pressBoost;
        }
    }

    public bool releaseBoost
    {
        get
        {
            return p_releaseBoost;
        }
    }   

    public bool gas
    {
        get
        {
            return p_gas;
        }
    }

    public bool noGas
    {
        get
        {
            return p_noGas;
        }
    }

    public bool leftQuickBoost
    {
        get
        {
            return p_leftQuickBoost;
        }
    }

    public bool rightQuickBoost
    {
        get
        {
            return p_rightQuickBoost;
        }
    }

    public bool getKit
    {
        get
        {
            return p_getKit;
        }
    }
}
