/*
 * Supplies only its opcode name, taken from the runtime type; Execute is inherited.
 */
namespace App.Vm
{
    public class DuplicateValue : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }

    }
}
