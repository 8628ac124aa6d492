/*
 * Wraps a sequence of installers, which stays null unless it is set.
 */
using System.Collections.Generic;

namespace Miletra.OnPremise.AutoUpdate.Domain.CommunicationMessages;

public class ItVersion
{
    public IEnumerable<Installer> Installers { get; set; }   
}
