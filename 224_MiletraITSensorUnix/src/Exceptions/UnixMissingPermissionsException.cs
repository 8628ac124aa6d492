/*
 * Exception with a fixed multi-line message for a sudo command that did not proceed. The message
 * names the requiretty option in /etc/sudoers as the likely cause and gives two remedies: remove
 * that option, or run sudo with a terminal allocated. The embedded \n breaks are part of the
 * message text.
 */
namespace Miletra.IT.Sensor.Unix.Exceptions;

public class UnixMissingPermissionsException : UnixException
{
    public UnixMissingPermissionsException()
        : base(
            "The sudo command did not proceed, probably because the \nSudo command requires a terminal in order to prompt for a password. example: ssh -t cmd\nThe -t or its sudo equivalent -tt flag forces ssh to allocate a PTY.\n\nForce to allocate a TTY (by running with sudo -t):\n- Enabled the requiretty option in /etc/sudoers, which is forcing the use of a controlling terminal for all sudo commands.\nTo resolve, try either or both of the following:\n- Remove/comment the requiretty option from /etc/sudoers\n- Execute sudo with the -t/-tty argument.\nFurthermore, it was not able to run the sudo command with the sudo flags -nnSsEp")
    {
    }
}
