/*
 * Declares two abstract form operations that each take a PropertiesLayer.
 */
using MiddleLayer;
namespace DataAccessLayer
{
	abstract class Insertclass
	{
		public abstract void accountantparceldeliveryform(PropertiesLayer P);

		public abstract void customerbookingform(PropertiesLayer P);
	}
}
