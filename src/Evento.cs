/*
 * Defines a class with only an empty parameterless constructor and no state.
 */
using Google.GData;
using Google.GData.Client;
using GData = Google.GData.Client;
using Google.GData.Calendar;

namespace GSync
{
    class Evento
    {
        public Evento()
        {
        }

    }
}
