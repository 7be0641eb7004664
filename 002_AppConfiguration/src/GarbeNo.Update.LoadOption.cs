/*
 * Names three load options, None, Primary and Secondary, valued 0 to 2.
 */
namespace App.Configuration
{
	public enum LoadOption
	{
		None,
		Primary,
		Secondary
	}
}
