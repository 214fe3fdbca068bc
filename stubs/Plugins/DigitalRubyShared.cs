// Stand-in for DigitalRuby's gesture types (not its code): the game names them only in a delegate.
namespace DigitalRubyShared
{
	public class GestureRecognizer { }

	public class GestureTouch { }
}
