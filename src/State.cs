/*
 * A named state with three delegate slots (update, begin and end) that callers fill and invoke;
 * the class never calls them itself.
 */
using UnityEngine;

public class State {
	private readonly string name;
	
	public State(string name)
	{
		this.name = name;
	}
	public delegate void StateBegin();
    public delegate void StateUpdate();
    public delegate bool StateEnded(State newstate);
	

    #region Properties
    public string Name
    {
        get { return name; }
    }
    #endregion

    public StateUpdate Update;
    public StateBegin OnStateBegin;
    public StateEnded OnStateEnded;
}
