/*
 * Supplies only its opcode name; Execute is whatever OpcodeHandler defines.
 */
namespace App.Vm
{
    public class Breakpoint : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }
    }
}
