/*
 * Declares just the opcode name; execution is inherited from OpcodeHandler.
 */
namespace App.Vm
{
    public class PopValue : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }
    }
}
