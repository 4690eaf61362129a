/*
 * Overrides only GetOpcodeName; Execute comes from OpcodeHandler.
 */
namespace App.Vm
{
    public class ReturnInstruction : OpcodeHandler
    {
        public override string GetOpcodeName()
        {
            return this.GetType().Name;
        }
    }
}
