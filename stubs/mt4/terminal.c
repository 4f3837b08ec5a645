/* Stand-in for MetaTrader 4's terminal.exe (a host program that can't be had here): a native
 * program that does nothing until it is killed. layout.sh builds it into each stand-in terminal. */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
}
