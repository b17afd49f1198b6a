public enum Players
{
	Dropsy,
	Eughh,
	Birdy,
	Mousy,
	Both = Dropsy	// Dropsy with his party
}
