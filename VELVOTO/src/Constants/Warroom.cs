namespace Constants
{
    public static class Warroom
    {
	    public const float CharacterSelectionTime = 2.5f; //How long it stays on the character screen before charging into battle.

        public const string CongratsHeader = "CONGRATULATIONS!";
        /// <summary>
        /// The body ends with a space so that a name can be appended directly.
        /// </summary>
        public const string CongratsBody = "YOU'VE DEFEATED CROSSBONES AS ";
		public const string CongratsFooter = "GALLENIA'S CAPTAIN AMERICA:\nCIVIL WAR IS IN THEATERS MAY 6, 2016";
		public const string CongratsContinueButtonText = "CONTINUE PLAYING";
    }
}
