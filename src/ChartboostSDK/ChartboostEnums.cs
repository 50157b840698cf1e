namespace ChartboostSDK
{
	/// Chartboost Behavior for handling the status-bar in an iOS device
	public enum CBStatusBarBehavior {
		
		/// Ignores the status bar entirely by allowing ads to overlap it
		Ignore = 0,

		RespectButtons = 1,

		Respect = 2
	}
	
	/// Errors that can occur during a click
	public enum CBClickError {
		UriInvalid = 0,
		UriUnrecognized = 1,
		AgeGateFailure = 2,
		Internal = 3
	}

	/// Level types
	public enum CBLevelType {
		/// <summary>
		/// Numbering starts at 1, so the default value 0 matches no level type.
		/// </summary>
		HIGHEST_LEVEL_REACHED   = 1,
		CURRENT_AREA            = 2,
		CHARACTER_LEVEL         = 3,
		OTHER_SEQUENTIAL        = 4,
		OTHER_NONSEQUENTIAL     = 5


	}
}
