// Stand-in for the phone's native plugin behind the game's Platform class.
