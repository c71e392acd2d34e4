/// <summary>What MoneyValueEditor calls with the new amount after the player has edited it.</summary>
public delegate void OnAmountChanged(double amount);
