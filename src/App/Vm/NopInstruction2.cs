/*
 * Supplies only its opcode name and relies on OpcodeHandler for execution.
 */
namespace App.Vm
{
    public class NopInstruction2 : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }
    }
}
