FRMMAIN	Outdoor station
LBLADDRESS	Address
LBLVERSION	Version
BTNVERSION	Read version
BTNCONFIG	Configuration
BTNRESTART	Restart
FRMCONFIG	Outdoor configuration
LBLSHOWTIMEINVALIDCODE	Show time invalid code (s)
LBLSHOWTIMEDOOROPEN	Show time door open (s)
LBLSHOWTIMECALL	Show time call (s)
LBLSHOWTIMENOCALL	Show time no call (s)
LBLSHOWTIMESTARTCALL	Show time start call (s)
LBLSHOWTIMEOUTINUSE	Show time in use (s)
LBLPADTIMEOUT	Keypad timeout (s)
LBLINPUTTIMEOUT	Input timeout (s)
LBLDOOROPENTIME	Door open time
LBLRANDOMIZEKEYS	Randomize keys
LBLMASTERKEY	Master key
LBLSIZEBUTTONS	Size buttons
LBLLANGUAGE	Language
LBLSOUNDLEVEL	Sound level
LBLSHOWWELCOMESCREEN	Show welcome screen
LBLENABLERADAR	Enable radar
LBLRADARLVL	Radar level
LBLSPECIALCODE	Special code
LBLSPECIALCODEFUNCTION	Special code function
LBLSHOWLASTCALLED	Show last called
LBLSHOWTIMELASTCALLED	Show time last called (s)
BTNOK	OK
BTNCANCEL	Cancel
LNG_Deutsch	German
LNG_English	English
LNG_French	French
SPECIALFUNCTION_Light	Light
SPECIALFUNCTION_Concierge	Concierge
SPECIALFUNCTION_Internal	Internal call
SPECIALFUNCTION_	(none)
