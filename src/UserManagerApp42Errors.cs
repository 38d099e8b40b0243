/// <summary>
/// App42 error codes that NetworkManager.UserManagerErrors tells apart.
/// </summary>
public enum UserManagerApp42Errors
{
	INVALID_PARAMETER_EXCEPTION = 1400,
	UNAUTHORIZED = 1401,
	SERVER_IN_MAINTENANCE = 1503,
	USER_NOT_FOUND = 2000,
	UPDATE_NOT_POSSIBLE = 2003
}
