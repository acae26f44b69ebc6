// Stand-in for the billing service: nothing can be paid for here. A purchase prints
// "[store] ..." and fails; a restore finds nothing owned.
using System;

public class Store
{
    public static Store Instance = new Store();

    public virtual void Purchase(string product, Action<bool> onResult)
    {
        Console.WriteLine("[store] purchase " + product + ": not paid");
        onResult(false);
    }

    public virtual void Restore(Action<string[]> onResult)
    {
        Console.WriteLine("[store] restore: nothing owned");
        onResult(new string[0]);
    }
}
