using UnityEngine;
using UnityEngine.Assertions;

namespace BRIREVAN.Events
{
	//===================================================================================
	/// <summary>
	/// This interface is used by constraints in the EventManager class.
	/// <para>
	/// => Common implementation syntax that would imply this interface : <para/>
	/// void SubscribeEvents();<para/>
	/// void UnsubscribeEvents();
    /// </summary>
	public interface IEventHandler
	{
		//===================
		// PUBLIC METHODS
		//===================
		
		/////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// This method is implicitly called before the first Update.<para/>
		/// Subscribe to all the events that you need here.
        /// </summary>
		void SubscribeEvents();

		/////////////////////////////////////////////////////////////////////////////////////
		/// <summary>
		/// This method is called before the GameObject containing this script is destroyed.<para/>
		/// If this script is attached to the scene it is usefull when you switch scene.<para/>
		/// If this script is a singleton in a DontDestroyOnLoad object you probably don't have to use it.<para/>
		/// Unsubscribe to all the events that you need here.
		/// </summary>
		void UnsubscribeEvents();
	}
}
