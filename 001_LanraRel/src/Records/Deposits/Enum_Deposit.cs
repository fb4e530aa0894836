namespace LanraRel.Records.Deposits
{
    /// <summary>
    /// Implicit values 0 to 3.
    /// </summary>
    public enum Deposit_PaymentType { Cash, Check, Charge, Other };
    public enum Deposit_Section { WorkOrder, OTC, RepairOrder }; //Don't add anymore at this level, or you'll mess up
}                                                                //what is already in there and some people
                                                                //won't be able to close.
