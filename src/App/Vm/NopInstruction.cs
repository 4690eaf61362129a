/*
 * Overrides only the opcode name, so any Execute it has is OpcodeHandler's.
 */
namespace App.Vm
{
	public class NopInstruction : OpcodeHandler
	{
		override public string GetOpcodeName()
		{
			return this.GetType().Name;
		}
	}
}
